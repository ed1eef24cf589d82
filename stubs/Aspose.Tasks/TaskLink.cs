// Stands in for Aspose.Tasks (not available): a predecessor link between two tasks.
namespace Aspose.Tasks {
	public class TaskLink {
		public TaskLink(Task predTask, Task succTask, TaskLinkType linkType) {
			PredTask = predTask;
			SuccTask = succTask;
			LinkType = linkType;
			LagFormat = TimeUnitType.Day;
		}

		public Task PredTask { get; set; }

		public Task SuccTask { get; set; }

		public TaskLinkType LinkType { get; set; }

		/// <summary>The lag in tenths of a minute of working time, as the file keeps it.</summary>
		public int LinkLag { get; set; }

		/// <summary>The unit MS Project shows the lag in.</summary>
		public TimeUnitType LagFormat { get; set; }
	}
}
