// Stands in for the maker's framework PrineNex.Common (not available): undo of the changes made to
// a scheduling model.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// Records the changes of its model (property changes, added and removed items) and undoes
	/// them, last first; a macro groups several changes into one step. Undoing reschedules the
	/// model.
	/// </summary>
	[Serializable]
	public class GanttModelUndoManager : IDisposable
	{
		private readonly IGanttModel _model;
		private readonly Stack<object> _undoStack = new Stack<object>();
		private List<object> _macro;

		[field: NonSerialized]
		public event EventHandler UndoRedoChanged;

		public GanttModelUndoManager(IGanttModel model)
		{
			if (model == null)
				throw new ArgumentNullException("model");
			_model = model;
			var schedulingModel = model as ProjectSchedulingModel;
			if (schedulingModel != null)
				schedulingModel.RegisterUndoManager(this);
		}

		public IGanttModel GanttModel
		{
			get { return _model; }
		}

		public bool CanUndo
		{
			get { return _undoStack.Count > 0; }
		}

		public bool IsInMacro
		{
			get { return _macro != null; }
		}

		/// <summary>Collects the following changes into one undo step until EndMacro.</summary>
		public void BeginMacro()
		{
			if (_macro != null)
				throw new InvalidOperationException("A macro is already open.");
			_macro = new List<object>();
		}

		public void EndMacro()
		{
			if (_macro == null)
				throw new InvalidOperationException("No macro is open.");
			List<object> commands = _macro;
			_macro = null;
			if (commands.Count > 0)
			{
				_undoStack.Push(commands.Count == 1 ? commands[0] : new MacroUndoCommand(commands));
				OnUndoRedoChanged(EventArgs.Empty);
			}
		}

		/// <summary>Undoes the changes of the open macro and closes it.</summary>
		public void RollbackMacro()
		{
			if (_macro == null)
				throw new InvalidOperationException("No macro is open.");
			List<object> commands = _macro;
			_macro = null;
			if (commands.Count > 0)
				Run(new MacroUndoCommand(commands));
		}

		/// <summary>Undoes the last change.</summary>
		public void Undo()
		{
			if (_undoStack.Count == 0)
				throw new InvalidOperationException("There is nothing to undo.");
			Run(_undoStack.Pop());
			OnUndoRedoChanged(EventArgs.Empty);
		}

		internal void OnModelChanged(object command)
		{
			OnGanttModelChanged(command);
		}

		/// <summary>Records a change of the model.</summary>
		protected virtual void OnGanttModelChanged(object command)
		{
			if (_macro != null)
			{
				_macro.Add(command);
				return;
			}
			_undoStack.Push(command);
			OnUndoRedoChanged(EventArgs.Empty);
		}

		/// <summary>Reverts one recorded change.</summary>
		protected virtual void UndoCommand(object command)
		{
			var undoable = command as IUndoableCommand;
			if (undoable == null)
				throw new NotSupportedException("The command cannot be undone.");
			undoable.Undo();
		}

		protected virtual void OnUndoRedoChanged(EventArgs e)
		{
			if (UndoRedoChanged != null)
				UndoRedoChanged(this, e);
		}

		private void Run(object command)
		{
			var schedulingModel = _model as ProjectSchedulingModel;
			if (schedulingModel == null)
				UndoCommand(command);
			else
				schedulingModel.RunUndo(() => UndoCommand(command));
		}

		/// <summary>Stops recording; throws when the manager is no longer registered.</summary>
		public void Dispose()
		{
			_undoStack.Clear();
			var schedulingModel = _model as ProjectSchedulingModel;
			if (schedulingModel != null)
				schedulingModel.UnregisterUndoManager(this);
		}
	}

	internal interface IUndoableCommand
	{
		void Undo();
	}

	/// <summary>A property of an activity or dependency and the value it had before.</summary>
	[Serializable]
	internal class PropertyUndoCommand : IUndoableCommand
	{
		private readonly object _target;
		private readonly string _property;
		private readonly object _oldValue;

		public PropertyUndoCommand(object target, string property, object oldValue)
		{
			_target = target;
			_property = property;
			_oldValue = oldValue;
		}

		public void Undo()
		{
			// The most derived property of that name is set, so a hiding property keeps its
			// record in step.
			for (Type type = _target.GetType(); type != null; type = type.BaseType)
			{
				PropertyInfo property = type.GetProperty(_property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null && property.CanWrite)
				{
					property.SetValue(_target, _oldValue, null);
					return;
				}
			}
			throw new NotSupportedException("The property " + _property + " cannot be restored.");
		}
	}

	/// <summary>An item added to or removed from a model collection.</summary>
	[Serializable]
	internal class CollectionUndoCommand : IUndoableCommand
	{
		private readonly IGanttCollection _collection;
		private readonly object _item;
		private readonly int _index;
		private readonly bool _added;

		public CollectionUndoCommand(IGanttCollection collection, object item, int index, bool added)
		{
			_collection = collection;
			_item = item;
			_index = index;
			_added = added;
		}

		public void Undo()
		{
			if (_added)
				_collection.UndoRemove(_item);
			else
				_collection.UndoInsert(_item, _index);
		}
	}

	/// <summary>Changes undone together, last first.</summary>
	[Serializable]
	internal class MacroUndoCommand : IUndoableCommand
	{
		private readonly object[] _commands;

		public MacroUndoCommand(List<object> commands)
		{
			_commands = commands.ToArray();
		}

		public void Undo()
		{
			for (int i = _commands.Length - 1; i >= 0; i--)
			{
				var command = _commands[i] as IUndoableCommand;
				if (command != null)
					command.Undo();
			}
		}
	}
}
