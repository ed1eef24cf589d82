// Stands in for Aspose.Tasks (not available): a resource of the project.
using System;

namespace Aspose.Tasks {
	public class Resource {
		public Resource() {
			Type = ResourceType.Work;
			MaxUnits = 1;
			StandardRateFormat = RateFormatType.Hour;
		}

		public Resource(string name) : this() {
			Name = name;
		}

		/// <summary>0 for the blank resource MS Project keeps first, and for a resource not yet numbered.</summary>
		public int Uid { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public ResourceType Type { get; set; }

		public double MaxUnits { get; set; }

		public DateTime AvailableFrom { get; set; }

		public DateTime AvailableTo { get; set; }

		public RateFormatType StandardRateFormat { get; set; }

		public Calendar Calendar { get; set; }

		/// <summary>Set from the assignments by Project.CalcResourceStartFinish.</summary>
		public DateTime Start { get; set; }

		public DateTime Finish { get; set; }

		/// <summary>Set from the assignments by Project.CalcResourceFields.</summary>
		public TimeSpan Work { get; set; }

		public TimeSpan ActualWork { get; set; }

		public TimeSpan RemainingWork { get; set; }

		public override string ToString() {
			return Name;
		}
	}
}
