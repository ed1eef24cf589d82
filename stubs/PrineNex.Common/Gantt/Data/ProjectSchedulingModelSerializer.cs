// Stands in for the maker's framework PrineNex.Common (not available): writes a scheduling model
// to a stream and reads it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// Writes activities (with their hierarchy), dependencies, resources and reservations of a
	/// model as XML and reads them into a model through its factory methods; the model is
	/// rescheduled once after reading.
	/// </summary>
	public class ProjectSchedulingModelSerializer : IDisposable
	{
		private readonly bool _leaveOpen;

		/// <param name="leaveOpen">true leaves the stream open after writing or reading.</param>
		public ProjectSchedulingModelSerializer(bool leaveOpen)
		{
			_leaveOpen = leaveOpen;
		}

		public void Serialize(Stream stream, ProjectSchedulingModel model)
		{
			var root = new XElement("Model", new XAttribute("StartDate", Format(model.StartDate)));
			foreach (IActivity activity in model.Activities)
				root.Add(WriteActivity(activity));
			foreach (IConstraint constraint in model.Constraints.Where(c => c.FromActivity != null && c.ToActivity != null))
			{
				var scheduling = constraint as SchedulingConstraint;
				root.Add(new XElement("Constraint",
					new XAttribute("From", constraint.FromActivity.ID),
					new XAttribute("To", constraint.ToActivity.ID),
					new XAttribute("Type", (int)constraint.Type),
					new XAttribute("Lag", Format(scheduling != null ? scheduling.Lag : 0)),
					new XAttribute("LagFormat", scheduling != null ? (int)scheduling.LagFormat : 0)));
			}
			foreach (IResource resource in model.Resources)
				root.Add(WriteResource(resource));
			foreach (IReservation reservation in model.Reservations.Where(r => r.Activity != null && r.Resource != null))
			{
				root.Add(new XElement("Reservation",
					new XAttribute("Activity", reservation.Activity.ID),
					new XAttribute("Resource", reservation.Resource.ID),
					new XAttribute("Units", Format(reservation.Units))));
			}
			var writer = new StreamWriter(stream);
			new XDocument(root).Save(writer);
			writer.Flush();
			if (!_leaveOpen)
				stream.Dispose();
		}

		public void Deserialize(Stream stream, ProjectSchedulingModel model)
		{
			XElement root = XDocument.Load(stream).Root;
			if (!_leaveOpen)
				stream.Dispose();
			var activities = new Dictionary<string, IActivity>();
			var resources = new Dictionary<string, IResource>();
			model.BeginScheduleSession();
			try
			{
				model.StartDate = ParseDate((string)root.Attribute("StartDate"));
				foreach (XElement element in root.Elements("Activity"))
					ReadActivity(element, model, model.Activities, activities);
				foreach (XElement element in root.Elements("Constraint"))
				{
					IActivity from, to;
					if (!activities.TryGetValue((string)element.Attribute("From"), out from) || !activities.TryGetValue((string)element.Attribute("To"), out to))
						continue;
					IConstraint constraint = model.NewConstraint(from, to, (ConstraintType)(int)element.Attribute("Type"));
					var scheduling = constraint as SchedulingConstraint;
					if (scheduling != null)
					{
						scheduling.Lag = double.Parse((string)element.Attribute("Lag"), CultureInfo.InvariantCulture);
						scheduling.LagFormat = (LagFormat)(int)element.Attribute("LagFormat");
					}
					if (constraint != null && !model.Constraints.Contains(constraint))
						model.Constraints.Add(constraint);
				}
				foreach (XElement element in root.Elements("Resource"))
					ReadResource(element, model, model.Resources, resources);
				foreach (XElement element in root.Elements("Reservation"))
				{
					IActivity activity;
					IResource resource;
					if (!activities.TryGetValue((string)element.Attribute("Activity"), out activity) || !resources.TryGetValue((string)element.Attribute("Resource"), out resource))
						continue;
					IReservation reservation = model.NewReservation(activity, resource);
					reservation.Units = float.Parse((string)element.Attribute("Units"), CultureInfo.InvariantCulture);
					model.Reservations.Add(reservation);
				}
			}
			finally
			{
				model.EndScheduleSession();
			}
		}

		public void Dispose()
		{
		}

		private static XElement WriteActivity(IActivity activity)
		{
			var scheduling = activity as SchedulingActivity;
			var element = new XElement("Activity",
				new XAttribute("Id", activity.ID ?? string.Empty),
				new XAttribute("Name", activity.Name ?? string.Empty),
				new XAttribute("Info", activity.Info ?? string.Empty),
				new XAttribute("Start", Format(activity.StartTime)),
				new XAttribute("End", Format(activity.EndTime)),
				new XAttribute("Duration", activity.Duration.Ticks),
				new XAttribute("Milestone", activity.Milestone),
				new XAttribute("WorkComplete", Format(activity.WorkComplete)),
				new XAttribute("Constraint", (int)activity.Constraint),
				new XAttribute("ConstraintDate", Format(scheduling != null ? scheduling.ConstraintDate : DateTime.MinValue)));
			if (activity is SchedulingActivity && activity.ChildActivities != null)
			{
				foreach (IActivity child in activity.ChildActivities)
					element.Add(WriteActivity(child));
			}
			return element;
		}

		private static void ReadActivity(XElement element, ProjectSchedulingModel model, IActivityCollection target, Dictionary<string, IActivity> activities)
		{
			IActivity activity = model.NewActivity();
			activity.ID = (string)element.Attribute("Id");
			activity.Name = (string)element.Attribute("Name");
			activity.Info = (string)element.Attribute("Info");
			activity.Milestone = (bool)element.Attribute("Milestone");
			activity.Duration = new TimeSpan((long)element.Attribute("Duration"));
			activity.WorkComplete = float.Parse((string)element.Attribute("WorkComplete"), CultureInfo.InvariantCulture);
			activity.Constraint = (ActivityConstraintType)(int)element.Attribute("Constraint");
			var scheduling = activity as SchedulingActivity;
			if (scheduling != null)
			{
				scheduling.ConstraintDate = ParseDate((string)element.Attribute("ConstraintDate"));
				scheduling.ApplyTimeInterval(new DateTimeInterval(ParseDate((string)element.Attribute("Start")), ParseDate((string)element.Attribute("End"))));
			}
			activities[activity.ID] = activity;
			target.Add(activity);
			foreach (XElement child in element.Elements("Activity"))
				ReadActivity(child, model, activity.ChildActivities, activities);
		}

		private static XElement WriteResource(IResource resource)
		{
			var element = new XElement("Resource",
				new XAttribute("Id", resource.ID ?? string.Empty),
				new XAttribute("Name", resource.Name ?? string.Empty),
				new XAttribute("Info", resource.Info ?? string.Empty),
				new XAttribute("MaxUnits", Format(resource.MaxUnits)));
			if (resource.ChildResources != null)
			{
				foreach (IResource child in resource.ChildResources)
					element.Add(WriteResource(child));
			}
			return element;
		}

		private static void ReadResource(XElement element, ProjectSchedulingModel model, IResourceCollection target, Dictionary<string, IResource> resources)
		{
			IResource resource = model.NewResource();
			resource.ID = (string)element.Attribute("Id");
			resource.Name = (string)element.Attribute("Name");
			resource.Info = (string)element.Attribute("Info");
			resource.MaxUnits = float.Parse((string)element.Attribute("MaxUnits"), CultureInfo.InvariantCulture);
			resources[resource.ID] = resource;
			target.Add(resource);
			if (resource.ChildResources != null)
			{
				foreach (XElement child in element.Elements("Resource"))
					ReadResource(child, model, resource.ChildResources, resources);
			}
		}

		private static string Format(DateTime value)
		{
			return value.ToString("o", CultureInfo.InvariantCulture);
		}

		private static string Format(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		private static DateTime ParseDate(string value)
		{
			return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}
	}
}
