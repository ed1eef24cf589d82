namespace PrineNex.GarraTo.Data.BusinessObjects.Collections
{
	using System;
	using System.Collections.Generic;
	using System.Text;

	using PrineNex.Common.Collections.Generics;
	using PrineNex.Common.Gantt;
	using PrineNex.Common.Gantt.Data;

	/// <summary>
	/// Eindimensionale 
	/// 
	/// </summary>
	[Serializable]
	public class PlanningResourceList : ObserverList<IResource>, IResourceCollection
	{
		#region Member

		/// <summary>
		/// The Gantt model is fixed at construction and is only exposed for reading.
		/// </summary>
		private IGanttModel _model;

		/// <summary>
		/// This is null when the list was created from a model and not from a parent resource.
		/// </summary>
		private IResource _resource;

		#endregion

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="PlanningResourceList"/> class.
		/// </summary>
		/// <param name="model">Das Gantt-Model</param>
		public PlanningResourceList (IGanttModel model)
		{
			_resource = null;
			_model = model;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="PlanningResourceList"/> class.
		/// </summary>
		/// <param name="resource">Die übergeordnete Ressource</param>
		public PlanningResourceList (IResource resource)
		{
			_resource = resource;
			// The model is taken from the parent resource, so that resource must not be null.
			_model = _resource.GanttModel;
		}

		#region Overrides


		/// <summary>
		/// Gibt eine zeichenfolgendarstellung des Objektes zurück
		/// </summary>
		/// <returns>
		/// Zeichenfolge
		/// </returns>
		public override string ToString ()
		{
			if (this.Count == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder ();
			foreach (IResource resource in this)
			{
				// Each name is given a ", " prefix, and the first prefix is cut off below.
				// Example: A, B gives "A, B".
				sb.Append (", " + resource.Name);
			}

			string treffer = sb.ToString ();
			if (2 <= treffer.Length)
				treffer = treffer.Remove (0, 2);

			return treffer;
		}

		#endregion

		#region IResourceCollection Member

		/// <summary>
		/// Fügt eine Ressource der List hinzu.
		/// </summary>
		/// <param name="resource">Die Ressource</param>
		/// <returns>Der Index der Ressource in der Liste</returns>
		public int Add ( IResource resource )
		{
			base.Add (resource);
			// For an entry that is already present, this returns the index of its first
			// occurrence, not the new one.
			return IndexOf (resource);
		}

		/// <summary>
		/// Fügt eine Liste mit Ressourcen der List an.
		/// </summary>
		/// <param name="resources">Die Liste der Ressourcen</param>
		public void AddRange ( IResource[] resources )
		{
			base.AddRange (resources);
		}

		/// <summary>
		/// Prüft, ob die Ressource in der Liste enthalten ist.
		/// </summary>
		/// <param name="resource">Die Ressource</param>
		/// <returns>true, wenn die Ressource enthalten ist</returns>
		public new bool Contains ( IResource resource )
		{
			return base.Contains (resource);
		}

		/// <summary>
		/// Gibt die Eigenschaft GanttModel zurück
		/// </summary>
		public IGanttModel GanttModel
		{
			get
			{
				return (_model);
			}
		}

		/// <summary>
		/// Gibt den Index der Ressource zurück
		/// </summary>
		/// <param name="resource">Die Ressource</param>
		/// <returns>Der Index</returns>
		public int IndexOf ( IResource resource )
		{
			return base.IndexOf (resource);
		}

		/// <summary>
		/// Fügt eine Ressource an der angegebenen Stelle in der List ein.
		/// </summary>
		/// <param name="index">Der Index.</param>
		/// <param name="resource">Die Ressource.</param>
		public void Insert ( int index, IResource resource )
		{
			base.Insert (index, resource);
		}

		/// <summary>
		/// Fügt eine Liste mit Ressourcen an der angegebenen Stelle in der List ein.
		/// </summary>
		/// <param name="index">Der Index.</param>
		/// <param name="resources">Die Ressourcen.</param>
		public void InsertRange ( int index, IResource[] resources )
		{
			base.InsertRange (index, resources);
		}

		/// <summary>
		/// Entfernt eine Ressource aus der List.
		/// </summary>
		/// <param name="resource">Die Ressource.</param>
		public new void Remove ( IResource resource )
		{
			base.Remove (resource);
		}

		/// <summary>
		/// Gibt die Eigenschaft Resource zurück
		/// </summary>
		public IResource Resource
		{
			get
			{
				return (_resource);
			}
		}

		/// <summary>
		/// Gibt die Ressource am angegebenen Index zurück
		/// </summary>
		public new IResource this [ int index ]
		{
			get
			{
				// The indexer is read-only here. Changes must go through Insert and Remove.
				return base[index];
			}
		}

		void IResourceCollection.RemoveRange ( int index, int count )
		{
			base.RemoveRange (index, count);
		}
        #endregion
        #region ICollection<IResource> Member

        void ICollection<IResource>.Clear ()
        {
            this.Clear ();
        }

        bool ICollection<IResource>.Remove ( IResource item )
        {
            return base.Remove (item);
        }

        #endregion
    }
}
