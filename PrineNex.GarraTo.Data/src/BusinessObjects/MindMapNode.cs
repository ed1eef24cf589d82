/*
 * Represents one mind map node as a persisted business object whose column fields sit behind
 * setters that, while the object is attached and the value really changes, raise a cancellable
 * changing event before the write and a changed event after it. Contact assignments are stored as
 * MindMapNodeContact relation objects: adding or removing a contact in Resources runs event
 * handlers that create or delete the matching relation, mirror it in the parent MindMap's relation
 * list and pass it to the DataModel. Documents, work packages, lock state and project names are
 * derived from the parent Project, which is looked up again on every read. The long description
 * lives in a separate Description object that is loaded, or created and registered, on first
 * access. SetNodeValues imports a MindManager topic over a default style, and CopyHook copies
 * document links, resources and the description after the base copy.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager;
using PrineNex.GarraTo.Data.Utils.MindManagerUtils.MindManager;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

using TopicType = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.Topic;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using Color = System.Drawing.Color;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// A single node of a <see cref="MindMap"/>.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(MindMapNode), true)]
  [MemberVisibility(Section.Properties, "FontColor", "FontSize", "FontType", "FrameColor", "IsBold", "IsItalic", "IsUnderline", "LocationX", "LocationY", "NodeColor")]
  [ExpandTableName("CustomExpand", typeof(MindMapNode))]
  public class MindMapNode : BusinessObjectBase, IComparable<MindMapNode>, IRangeBusinessObject
	{
    #region Properties

    #region MindMapNodeId -----------------------------------------
    /// <summary>
    /// Used as the property name in this property's change events and in its attributes, so
    /// listeners and metadata identify the property by this exact string.
    /// </summary>
    public const string MINDMAPNODEID_PROPERTYNAME = "MindMapNodeId";

    /// <summary>
    /// Primary key; the parameterless constructor writes a new Guid straight into this field, so
    /// that first value raises no change events.
    /// </summary>
    [ColumnInfo(isPrimaryKey: true, nullable: false)]
    [PropertyName(MINDMAPNODEID_PROPERTYNAME)]
    private Guid _mindMapNodeId;

    /// <summary>
    /// provides read-only access to <see cref="_mindMapNodeId"/>
    /// </summary>
    [FieldName("_mindMapNodeId")]
    [PromptName(MINDMAPNODEID_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: true, nullable: false)]
    public virtual Guid MindMapNodeId
    {
      get
      {
        return _mindMapNodeId;
      }
      // Private; outside code changes the id only through SetMindMapNodeId, which still runs this
      // setter and its events.
      private set
      {
        // The old value is captured before the write so both the changing and the changed event
        // can carry old and new values.
        Guid oldValue = _mindMapNodeId;

        // Events are raised only when the object is attached and the value differs; when detached,
        // or when the same value is set again, the field is written silently.
        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODEID_PROPERTYNAME, (object)oldValue, (object)value);

          // Changing handlers run first. If any sets Cancel to true the setter returns at once:
          // setting A to B with a cancelling handler leaves A in place and raises no changed
          // event.
          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        // The write sits between the two events, so changing handlers still see the old value and
        // changed handlers see the new one.
        _mindMapNodeId = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODEID_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region ParentNodeId -----------------------------------------
    public const string PARENTNODEID_PROPERTYNAME = "ParentNodeId";

    /// <summary>
    /// Nullable parent link; IsLeaf checks whether any node in the map has this node's
    /// MindMapNodeId here.
    /// </summary>
    [ColumnInfo(nullable: true)]
    [PropertyName(PARENTNODEID_PROPERTYNAME)]
    private Guid? _parentNodeId;

    /// <summary>
    /// provides read-only access to <see cref="_parentNodeId"/>
    /// </summary>
    [FieldName("_parentNodeId")]
    [PromptName(PARENTNODEID_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual Guid? ParentNodeId
    {
      get
      {
        return _parentNodeId;
      }
      set
      {
        Guid? oldValue = _parentNodeId;

        // Same event pattern as the other setters, written as nested ifs; the lifted != on Guid?
        // treats two nulls as equal and null against a value as different.
        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(PARENTNODEID_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _parentNodeId = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(PARENTNODEID_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region MindMapId -----------------------------------------
    public const string MINDMAPID_PROPERTYNAME = "MindMapId";

    /// <summary>
    /// The MindMap constructor fills this from mindMap.ProjectId.
    /// </summary>
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(MINDMAPID_PROPERTYNAME)]
    private Guid _mindMapId;

    /// <summary>
    /// provides read-only access to <see cref="_mindMapId"/>
    /// </summary>
    [FieldName("_mindMapId")]
    [PromptName(MINDMAPID_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual Guid MindMapId
    {
      get
      {
        return _mindMapId;
      }
      set
      {
        Guid oldValue = _mindMapId;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(MINDMAPID_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _mindMapId = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(MINDMAPID_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region Description -----------------------------------------
    public const string DESCRIPTION_PROPERTYNAME = "Description";

    [ColumnInfo(nullable: true)]
    [PropertyName(DESCRIPTION_PROPERTYNAME)]
    private string _description;

    /// <summary>
    /// provides read-only access to <see cref="_description"/>
    /// </summary>
    [FieldName("_description")]
    [PromptName(DESCRIPTION_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual string Description
    {
      get
      {
        return _description;
      }
      set
      {
        String oldValue = _description;

        // For strings, != compares content, so assigning a different instance with the same text
        // raises no events.
        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTION_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _description = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTION_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region OrdinalPosition -----------------------------------------
    /// <summary>
    /// Sort key for CompareTo; lower positions sort first.
    /// </summary>
    public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
    private int _ordinalPosition;

    /// <summary>
    /// provides read-only access to <see cref="_ordinalPosition"/>
    /// </summary>
    [FieldName("_ordinalPosition")]
    [PromptName(ORDINALPOSITION_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual int OrdinalPosition
    {
      get
      {
        return _ordinalPosition;
      }
      set
      {
        Int32 oldValue = _ordinalPosition;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _ordinalPosition = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region LocationX -----------------------------------------
    /// <summary>
    /// LocationX and LocationY are combined into a Point by the Location property.
    /// </summary>
    public const string LOCATIONX_PROPERTYNAME = "LocationX";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(LOCATIONX_PROPERTYNAME)]
    private int _locationX;

    /// <summary>
    /// provides read-only access to <see cref="_locationX"/>
    /// </summary>
    [FieldName("_locationX")]
    [PromptName(LOCATIONX_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual int LocationX
    {
      get
      {
        return _locationX;
      }
      set
      {
        Int32 oldValue = _locationX;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(LOCATIONX_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _locationX = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(LOCATIONX_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region LocationY -----------------------------------------
    public const string LOCATIONY_PROPERTYNAME = "LocationY";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(LOCATIONY_PROPERTYNAME)]
    private int _locationY;

    /// <summary>
    /// provides read-only access to <see cref="_locationY"/>
    /// </summary>
    [FieldName("_locationY")]
    [PromptName(LOCATIONY_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual int LocationY
    {
      get
      {
        return _locationY;
      }
      set
      {
        Int32 oldValue = _locationY;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(LOCATIONY_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _locationY = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(LOCATIONY_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region FontType -----------------------------------------
    public const string FONTTYPE_PROPERTYNAME = "FontType";

    /// <summary>
    /// The Font getter returns null while this is null and uses it as the font family name
    /// otherwise; the property's column metadata limits it to 50 characters.
    /// </summary>
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(FONTTYPE_PROPERTYNAME)]
    private string _fontType;

    /// <summary>
    /// provides read-only access to <see cref="_fontType"/>
    /// </summary>
    [FieldName("_fontType")]
    [PromptName(FONTTYPE_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false, maxLength: 50)]
    public virtual string FontType
    {
      get
      {
        return _fontType;
      }
      set
      {
        String oldValue = _fontType;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(FONTTYPE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _fontType = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(FONTTYPE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region FontSize -----------------------------------------
    public const string FONTSIZE_PROPERTYNAME = "FontSize";

    /// <summary>
    /// Stored as double; the Font getter narrows it to float.
    /// </summary>
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(FONTSIZE_PROPERTYNAME)]
    private double _fontSize;

    /// <summary>
    /// provides read-only access to <see cref="_fontSize"/>
    /// </summary>
    [FieldName("_fontSize")]
    [PromptName(FONTSIZE_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual double FontSize
    {
      get
      {
        return _fontSize;
      }
      set
      {
        double oldValue = _fontSize;

        // With doubles, != is true for NaN against NaN, so assigning NaN raises both events every
        // time even when NaN is already stored.
        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(FONTSIZE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _fontSize = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(FONTSIZE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region IsBold -----------------------------------------
    /// <summary>
    /// IsBold, IsItalic and IsUnderline are OR-ed into a FontStyle by the Font getter and read back
    /// from a Font by its setter.
    /// </summary>
    public const string ISBOLD_PROPERTYNAME = "IsBold";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(ISBOLD_PROPERTYNAME)]
    private bool _isBold;

    /// <summary>
    /// provides read-only access to <see cref="_isBold"/>
    /// </summary>
    [FieldName("_isBold")]
    [PromptName(ISBOLD_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual bool IsBold
    {
      get
      {
        return _isBold;
      }
      set
      {
        Boolean oldValue = _isBold;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(ISBOLD_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _isBold = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(ISBOLD_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region IsItalic -----------------------------------------
    public const string ISITALIC_PROPERTYNAME = "IsItalic";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(ISITALIC_PROPERTYNAME)]
    private bool _isItalic;

    /// <summary>
    /// provides read-only access to <see cref="_isItalic"/>
    /// </summary>
    [FieldName("_isItalic")]
    [PromptName(ISITALIC_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual bool IsItalic
    {
      get
      {
        return _isItalic;
      }
      set
      {
        Boolean oldValue = _isItalic;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(ISITALIC_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _isItalic = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(ISITALIC_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region IsUnderline -----------------------------------------
    public const string ISUNDERLINE_PROPERTYNAME = "IsUnderline";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(ISUNDERLINE_PROPERTYNAME)]
    private bool _isUnderline;

    /// <summary>
    /// provides read-only access to <see cref="_isUnderline"/>
    /// </summary>
    [FieldName("_isUnderline")]
    [PromptName(ISUNDERLINE_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual bool IsUnderline
    {
      get
      {
        return _isUnderline;
      }
      set
      {
        Boolean oldValue = _isUnderline;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(ISUNDERLINE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _isUnderline = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(ISUNDERLINE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region FontColor -----------------------------------------
    /// <summary>
    /// FontColor, NodeColor and FrameColor hold colours as ARGB integers from Color.ToArgb; null
    /// means no colour has been set.
    /// </summary>
    public const string FONTCOLOR_PROPERTYNAME = "FontColor";

    [ColumnInfo(nullable: true)]
    [PropertyName(FONTCOLOR_PROPERTYNAME)]
    private int? _fontColor;

    /// <summary>
    /// provides read-only access to <see cref="_fontColor"/>
    /// </summary>
    [FieldName("_fontColor")]
    [PromptName(FONTCOLOR_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual int? FontColor
    {
      get
      {
        return _fontColor;
      }
      set
      {
        Int32? oldValue = _fontColor;

        if (IsAttached)
        {
          // Lifted comparison on int?: null to null raises nothing, null to 0 counts as a change.
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(FONTCOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _fontColor = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(FONTCOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region NodeColor -----------------------------------------
    public const string NODECOLOR_PROPERTYNAME = "NodeColor";

    [ColumnInfo(nullable: true)]
    [PropertyName(NODECOLOR_PROPERTYNAME)]
    private int? _nodeColor;

    /// <summary>
    /// provides read-only access to <see cref="_nodeColor"/>
    /// </summary>
    [FieldName("_nodeColor")]
    [PromptName(NODECOLOR_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual int? NodeColor
    {
      get
      {
        return _nodeColor;
      }
      set
      {
        Int32? oldValue = _nodeColor;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(NODECOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _nodeColor = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(NODECOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region FrameColor -----------------------------------------
    public const string FRAMECOLOR_PROPERTYNAME = "FrameColor";

    [ColumnInfo(nullable: true)]
    [PropertyName(FRAMECOLOR_PROPERTYNAME)]
    private int? _frameColor;

    /// <summary>
    /// provides read-only access to <see cref="_frameColor"/>
    /// </summary>
    [FieldName("_frameColor")]
    [PromptName(FRAMECOLOR_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual int? FrameColor
    {
      get
      {
        return _frameColor;
      }
      set
      {
        Int32? oldValue = _frameColor;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(FRAMECOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _frameColor = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(FRAMECOLOR_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region IsCollapsed -----------------------------------------
    public const string ISCOLLAPSED_PROPERTYNAME = "IsCollapsed";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(ISCOLLAPSED_PROPERTYNAME)]
    private bool _isCollapsed; //IsCollapsed

    /// <summary>
    /// provides read-only access to <see cref="_isCollapsed"/>
    /// </summary>
    [FieldName("_isCollapsed")]
    [PromptName(ISCOLLAPSED_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual bool IsCollapsed
    {
      get
      {
        return _isCollapsed;
      }
      set
      {
        Boolean oldValue = _isCollapsed;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(ISCOLLAPSED_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _isCollapsed = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(ISCOLLAPSED_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region Progress -----------------------------------------
    /// <summary>
    /// Filled from the MindManager task percentage in SetNodeValues.
    /// </summary>
    public const string PROGRESS_PROPERTYNAME = "Progress";

    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    [PropertyName(PROGRESS_PROPERTYNAME)]
    private int _progress; //Progress

    /// <summary>
    /// provides read-only access to <see cref="_progress"/>
    /// </summary>
    [FieldName("_progress")]
    [PromptName(PROGRESS_PROPERTYNAME)]
    [ColumnInfo(isPrimaryKey: false, nullable: false)]
    public virtual int Progress
    {
      get
      {
        return _progress;
      }
      set
      {
        Int32 oldValue = _progress;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _progress = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    } //Progress
    #endregion

    #region ColorFlag -----------------------------------------
    /// <summary>
    /// Only the values 1, 2 and 3 map to a flag image in ColorFlagImage; 0, null and every other
    /// value give no image.
    /// </summary>
    public const string COLORFLAG_PROPERTYNAME = "ColorFlag";

    [ColumnInfo(nullable: true)]
    [PropertyName(COLORFLAG_PROPERTYNAME)]
    private int? _colorFlag; //ColorFlag

    /// <summary>
    /// provides read-only access to <see cref="_colorFlag"/>
    /// </summary>
    [FieldName("_colorFlag")]
    [PromptName(COLORFLAG_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual int? ColorFlag
    {
      get
      {
        return _colorFlag;
      }
      set
      {
        Int32? oldValue = _colorFlag;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _colorFlag = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    } //ColorFlag
    #endregion

    #region Image -----------------------------------------
    public const string IMAGE_PROPERTYNAME = "Image";

    /// <summary>
    /// Serialized image bytes, written by SetNodeValues and by the DecryptedImage setter through
    /// BinaryUtils.SerializeObject.
    /// </summary>
    [ColumnInfo(nullable: true)]
    [PropertyName(IMAGE_PROPERTYNAME)]
    private byte[] _image; //Image

    /// <summary>
    /// provides read-only access to <see cref="_image"/>
    /// </summary>
    [FieldName("_image")]
    [PromptName(IMAGE_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual byte[] Image
    {
      get
      {
        return _image;
      }
      set
      {
        Byte[] oldValue = _image;

        // For byte arrays != compares references: a new array with identical bytes still raises
        // events, while changing bytes inside the stored array raises none.
        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(IMAGE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _image = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(IMAGE_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    } //Image
    #endregion

    #region CreatedByName -----------------------------------------
    /// <summary>
    /// OnSaving fills this with the current contact's display name only while it is still null.
    /// </summary>
    public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

    [ColumnInfo(nullable: true)]
    [PropertyName(CREATEDBYNAME_PROPERTYNAME)]
    private string _createdByName;

    /// <summary>
    /// provides read-only access to <see cref="_createdByName"/>
    /// </summary>
    [FieldName("_createdByName")]
    [PromptName(CREATEDBYNAME_PROPERTYNAME)]
    [ColumnInfo(nullable: true, maxLength: 100)]
    public virtual string CreatedByName
    {
      get
      {
        return _createdByName;
      }
      set
      {
        String oldValue = _createdByName;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYNAME_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _createdByName = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYNAME_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region CreatedDateTime -----------------------------------------
    /// <summary>
    /// Set together with CreatedByName in OnSaving and left alone on later saves.
    /// </summary>
    public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

    [ColumnInfo(nullable: true)]
    [PropertyName(CREATEDDATETIME_PROPERTYNAME)]
    private DateTime? _createdDateTime;

    /// <summary>
    /// provides read-only access to <see cref="_createdDateTime"/>
    /// </summary>
    [FieldName("_createdDateTime")]
    [PromptName(CREATEDDATETIME_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual DateTime? CreatedDateTime
    {
      get
      {
        return _createdDateTime;
      }
      set
      {
        DateTime? oldValue = _createdDateTime;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _createdDateTime = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region LastChangedByName -----------------------------------------
    /// <summary>
    /// Overwritten with the current contact's display name on every save that has a current
    /// contact.
    /// </summary>
    public const string LASTCHANGEDBYNAME_PROPERTYNAME = "LastChangedByName";

    [ColumnInfo(nullable: true)]
    [PropertyName(LASTCHANGEDBYNAME_PROPERTYNAME)]
    private string _lastChangedByName;

    /// <summary>
    /// provides read-only access to <see cref="_lastChangedByName"/>
    /// </summary>
    [FieldName("_lastChangedByName")]
    [PromptName(LASTCHANGEDBYNAME_PROPERTYNAME)]
    [ColumnInfo(nullable: true, maxLength: 100)]
    public virtual string LastChangedByName
    {
      get
      {
        return _lastChangedByName;
      }
      set
      {
        String oldValue = _lastChangedByName;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangingEventArgs e =
            new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanging(e);
          if (e.Cancel == true)
            return;
        }

        _lastChangedByName = value;

        if (IsAttached && oldValue != value)
        {
          BusinessObjectPropertyValueChangedEventArgs e =
            new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, (object)oldValue, (object)value);

          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region LastChangedDateTime -----------------------------------------
    /// <summary>
    /// Overwritten with DateTime.Now (local time) on the same saves as LastChangedByName.
    /// </summary>
    public const string LASTCHANGEDDATETIME_PROPERTYNAME = "LastChangedDateTime";

    [ColumnInfo(nullable: true)]
    [PropertyName(LASTCHANGEDDATETIME_PROPERTYNAME)]
    private DateTime? _lastChangedDateTime;

    /// <summary>
    /// provides read-only access to <see cref="_lastChangedDateTime"/>
    /// </summary>
    [FieldName("_lastChangedDateTime")]
    [PromptName(LASTCHANGEDDATETIME_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual DateTime? LastChangedDateTime
    {
      get
      {
        return _lastChangedDateTime;
      }
      set
      {
        DateTime? oldValue = _lastChangedDateTime;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _lastChangedDateTime = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    #region LockedBySid -----------------------------------------
    /// <summary>
    /// Overrides a base member; the setter below differs from the other column setters.
    /// </summary>
    public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

    [ColumnInfo(nullable: true)]
    [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
    private string _lockedBySid;

    /// <summary>
    /// provides read-only access to <see cref="_lockedBySid"/>
    /// </summary>
    [FieldName("_lockedBySid")]
    [PromptName(LOCKEDBYSID_PROPERTYNAME)]
    [ColumnInfo(nullable: true, maxLength: 255)]
    public override string LockedBySid
    {
      get
      {
        return _lockedBySid;
      }
      set
      {
        // Written directly with no changing or changed events, so no handler can observe or cancel
        // a lock owner change.
        _lockedBySid = value;
      }
    }
    #endregion

    #region DescriptionId -----------------------------------------
    /// <summary>
    /// Links to the separate Description row; InnerDescription uses it to load that row and sets it
    /// whenever it creates or copies one.
    /// </summary>
    public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";

    [ColumnInfo(nullable: true)]
    [PropertyName(DESCRIPTIONID_PROPERTYNAME)]
    private Guid? _descriptionId;

    /// <summary>
    /// provides read-only access to <see cref="_descriptionId"/>
    /// </summary>
    [FieldName("_descriptionId")]
    [PromptName(DESCRIPTIONID_PROPERTYNAME)]
    [ColumnInfo(nullable: true)]
    public virtual Guid? DescriptionId
    {
      get
      {
        return _descriptionId;
      }
      set
      {
        Guid? oldValue = _descriptionId;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangingEventArgs e =
              new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanging(e);
            if (e.Cancel == true)
              return;
          }
        }

        _descriptionId = value;

        if (IsAttached)
        {
          if (oldValue != value)
          {
            BusinessObjectPropertyValueChangedEventArgs e =
              new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, (object)oldValue, (object)value);

            OnPropertyValueChanged(e);
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Filled lazily by Resources; null means the contacts have not been resolved yet.
    /// </summary>
    private BusinessObjectList<Contact> _resources = null;
    /// <summary>
    /// Filled lazily by AttachedFiles; the data is not part of any column.
    /// </summary>
    private Dictionary<string, Byte[]> _attachedFiles = null;
    /// <summary>
    /// Filled lazily by NodeContactRelations; null means the relations have not been collected yet.
    /// </summary>
    private BusinessObjectList<MindMapNodeContact> _nodeContactRelations = null;
    /// <summary>
    /// Plain flag with no change events, unlike the column properties.
    /// </summary>
    private Boolean _fromClipboard = false;

    /// <summary>
    /// These names are used only in PromptName attributes of computed properties and have no
    /// backing fields.
    /// </summary>
    public const string COLORFLAGIMAGE_PROPERTYNAME = "ColorFlagImage";
    public const string MINDMAPNAME_PROPERTYNAME = "MindMapName";
    public const string RELATED_DOCUMENTS_PROPERTYNAME = "RelatedDocuments";

    /// <summary>
    /// The planning <see cref="PlanningReservation"/> for the node <see cref="Contact"/>.
    /// </summary>
    [MemberVisibility(Section.Debug)]
    public BusinessObjectList<PlanningReservation> WorkPackages
    {
      get
      {
        // Without a parent project the result is an empty list.
        if (Project != null)
        {
          // Built anew on every read by filtering all of the project's work packages on this
          // node's id, so callers in loops repeat the scan.
          return new BusinessObjectList<PlanningReservation>(Project.WorkPackages.Where(wp => wp.MindMapNodeId == MindMapNodeId));
        }
        return new BusinessObjectList<PlanningReservation>();
      }
    }

    /// <summary>
    /// A dictionary holding the name as a key of attached files and their content.
    /// Only used to temporarily store the file contents when creating a new node within mindmanager.
    /// </summary>
    public Dictionary<string, Byte[]> AttachedFiles
    {
      get
      {
        // Created on first read; keys are attachment file names, and SetNodeValues adds with
        // Dictionary.Add, so two attachments with the same file name make it throw
        // ArgumentException.
        if (_attachedFiles == null)
          _attachedFiles = new Dictionary<string, Byte[]>();

        return _attachedFiles;
      }
    }

    /// <summary>
    /// An image attached to a <see cref="MindMapNode"/> as flag on the
    /// right hand side of a <see cref="MindMapNode"/>.
    /// </summary>
    [PromptName(COLORFLAGIMAGE_PROPERTYNAME, COLORFLAG_PROPERTYNAME)]
    public System.Drawing.Image ColorFlagImage
    {
      get
      {
        // A nullable int matches a case only when it holds that value, so null falls through to
        // the null return.
        switch (ColorFlag)
        {
          case 1:
            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_GREEN");
          case 2:
            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_YELLOW");
          case 3:
            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_RED");
        }
        return null;
      }
    }

    /// <summary>
    /// The name of the <see cref="GarraTo.Data.BusinessObjects.MindMap"/>.
    /// </summary>
    [PromptName(MINDMAPNAME_PROPERTYNAME, MINDMAPNAME_PROPERTYNAME)]
    public String MindMapName
    {
      get
      {
        // Gives an empty string rather than null when the node has no MindMap parent.
        if (MindMap != null)
          return MindMap.Name;
        else
          return string.Empty;
      }
    }

    /// <summary>
    /// Indicates whether the <see cref="Project"/> is locked.
    /// </summary>
    public override bool IsLocked
    {
      get
      {
        // Without a parent project the node reports itself as unlocked.
        return (Project != null && Project.IsLocked);
      }
    }

    private String _projectName;

    /// <summary>
    /// The name of the <see cref="Project"/>.
    /// </summary>
    [MemberVisibility(Section.Debug)]
    public String ProjectName
    {
      get
      {
        // Cached after the first lookup; if the lookup yields null the cache stays empty and the
        // next read looks it up again.
        if (_projectName == null)
          _projectName = GetParentBusinessObjectName();

        return _projectName;
      }
    }

    private String _projectNumber;

    /// <summary>
    /// The number of the <see cref="Project"/>.
    /// </summary>
    [MemberVisibility(Section.Debug)]
    public String ProjectNumber
    {
      get
      {
        // Same caching as ProjectName: a null result is looked up again on the next read.
        if (_projectNumber == null)
          _projectNumber = GetParentBusinessObjectNumber();

        return _projectNumber;
      }
    }

    /// <summary>
    /// The parent businnesobject. A parent must be a mindmap why we can access
    /// the mindmap through this.
    /// </summary>
    public MindMap MindMap
    {
      get
      {
        // The as-cast yields null when the parent is missing or is not a MindMap, and MindMapName,
        // NodeContactRelations and the relation handlers all check for that null.
        return Parent as MindMap;
      }
      set
      {
        if (value != null || value == null)
          _parent = value;
      }
    }

    [PromptName(RELATED_DOCUMENTS_PROPERTYNAME)]
    [XmlIgnore]
    public String RelatedDocuments
    {
      get
      {
        // Joins the file names of the linked documents with a comma and a space; no project or no
        // linked documents gives an empty string.
        return string.Join(", ", Documents.Select(d => d.FileName));
      }
    }

    /// <summary>
    /// The parent <see cref="Project"/> object the <see cref="MindMap"/> references.
    /// </summary>
    public Project Project
    {
      get
      {
        // Not cached: every use of Project repeats FindParentProject, and Documents, WorkPackages
        // and IsLocked each call it at least once.
        return FindParentProject();
      }
    }

    #region Style2
    public Point Location
    {
      get
      {
        return new Point(LocationX, LocationY);
      }
      set
      {
        // Writes X and Y through their own setters, so each raises its own events; a handler
        // cancelling the X change does not stop the Y change.
        LocationX = value.X;
        LocationY = value.Y;
      }
    }

    [XmlIgnore]
    public Font Font
    {
      get
      {
        // Styles are combined with OR: IsBold and IsUnderline set give Bold | Underline, none set
        // leaves Regular.
        FontStyle fontStyle = FontStyle.Regular;

        if (IsBold) fontStyle |= FontStyle.Bold;
        if (IsItalic) fontStyle |= FontStyle.Italic;
        if (IsUnderline) fontStyle |= FontStyle.Underline;

        // Checked after the style is built; a null FontType yields no Font at all rather than a
        // default family.
        if (FontType == null)
          return null;

        // This constructor uses GraphicsUnit.Point, so the stored size is always read back as
        // points.
        return new Font(FontType, (float)FontSize, fontStyle);
      }
      set
      {
        // Five separate setters run here, each with its own events; cancelling one leaves the
        // others applied.
        this.IsBold = value.Bold;
        this.IsUnderline = value.Underline;
        this.IsItalic = value.Italic;
        // Only the family name and Size are kept; Unit is dropped, so a font built in pixels with
        // size 16 comes back from the getter as 16 points.
        this.FontType = value.FontFamily.Name;
        this.FontSize = value.Size;
      }
    }

    /// <summary>
    /// The decrypted attached image.
    /// </summary>
    [MemberVisibility(Section.Debug)]
    public Image DecryptedImage
    {
      get
      {
        // A null byte array gives a null image without calling BinaryUtils.
        if (Image == null)
          return null;

        return BinaryUtils.DeserializeObject<Image>(Image);
      }
      set
      {
        // A null image clears the stored bytes through the Image setter, so the usual change
        // events apply.
        if (value == null)
        {
          Image = null;
          return;
        }
        Image = BinaryUtils.SerializeObject(value);
      }
    }

    #endregion

    internal BusinessObjectList<MindMapNodeContact> NodeContactRelations
    {
      get
      {
        if (_nodeContactRelations == null)
        {

          _nodeContactRelations = new BusinessObjectList<MindMapNodeContact>();
          // Existing relations are pulled from the map only for nodes that are not newly created
          // and have a MindMap parent; other nodes start with an empty list.
          if (IsCreated == false && MindMap != null)
          {
            _nodeContactRelations = MindMap.NodeContactRelations.FindAll(relation => relation.MindMapNodeId == MindMapNodeId);
            foreach (MindMapNodeContact mindMapNodeContact in _nodeContactRelations)
            {
              // Each loaded relation gets this node as its parent business object.
              mindMapNodeContact.SetParentBusinessObject(this);
            }
          }
          // The handlers are attached after filling the list, so the loaded relations do not
          // trigger the insert handler, which would add them again to the map's list and to the
          // DataModel.
          _nodeContactRelations.Inserted += _nodeContactRelation_Inserted;
          _nodeContactRelations.Removed += _nodeContactRelation_Removed;
        }

        return _nodeContactRelations;
      }
    }

    [MemberVisibility(Section.Debug)]
    public List<Contact> ReportResources
    {
      // Copies the current Resources into a plain List on every read.
      get { return Resources.ToList(); }
    }

    /// <summary>
    /// The assigned <see cref="Contact">resources.</see>
    /// </summary>
    [MemberVisibility(Section.Relations)]
    public BusinessObjectList<Contact> Resources
    {
      get
      {
        if (this._resources == null)
        {
          // Contacts are resolved by the ContactId of each relation through BusinessObjectCache.
          this._resources = BusinessObjectCache.GetContactsById(NodeContactRelations.Select(r => r.ContactId));
          // Add/Remove must update the relation database entries as well.
          this._resources.Inserted += _contacts_Inserted;
          // As with the relation list, handlers are attached only after the initial load so that
          // loading creates no new relations.
          this._resources.Removed += _contacts_Removed;
        }

        return _resources;
      }
    }

    [MemberVisibility(Section.Debug)]
    public List<Document> ReportDocuments
    {
      get { return Documents.ToList(); }
    }

    /// <summary>
    /// A list of documents linked to this <see cref="MindMapNode"/>.
    /// </summary>
    [MemberVisibility(Section.Relations)]
    public BusinessObjectList<Document> Documents
    {
      get
      {
        // A new list is built on each read; without a project it stays empty.
        BusinessObjectList<Document> parentDocuments = new BusinessObjectList<Document>();
        if (Project != null)
        {
          for (int i = 0; i < Project.Documents.Count; i++)
          {
            Document document = Project.Documents[i];
            // Every document of the project is tested with IsRelatedBusinessObject, so the cost
            // grows with the project's document count, not with this node's links.
            if (document.IsRelatedBusinessObject(this))
            {
              parentDocuments.Add(document);
            }
          }
        }
        return parentDocuments;
      }
    }

    /// <summary>
    /// Flag if copy paste originates from mindmap frame or not.
    /// </summary>
    [MemberVisibility(Section.Properties)]
    public Boolean FromClipboard
    {
      get { return _fromClipboard; }
      set { _fromClipboard = value; }
    }

    /// <summary>
    /// Indicates whether all resources of this node are asigned to a planned work package.
    /// </summary>
    internal Boolean AllWorkPacakgesApplied
    {
      get
      {
        // A node with no resources returns true. With contacts X and Y, a work package for X alone
        // makes the loop return false at Y.
        foreach (Contact resource in Resources)
        {
          // WorkPackages is rebuilt for each resource checked, since the property filters the
          // project's list anew on every read.
          if (WorkPackages.Any(wp => wp.Resource != null && wp.Resource.ContactId == resource.ContactId) == false)
            return false;
        }

        return true;
      }
    }

    public Boolean IsLeaf
    {
      get
      {
        // True when no node in the parent map has this node's id as its ParentNodeId; this reads
        // MindMap.Nodes, so it relies on MindMap being set.
        return MindMap.Nodes.Count(n => n.ParentNodeId == MindMapNodeId) == 0;
      }
    }

    public enum NodeTypes
    {
      Contact = 0,
      Image = 1,
      Document = 3
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new <see cref="MindMapNode"/> instance.
    /// </summary>
    public MindMapNode()
    {
      // Every construction path, the deserializing one excepted, chains here, so each new node
      // starts with a fresh id.
      _mindMapNodeId = Guid.NewGuid();
    }

    /// <summary>
    /// Initializes a new <see cref="MindMapNode"/> instance.
    /// </summary>
    /// <param name="parent">Parent <see cref="BusinessObject"/> for the new Node.</param>
    public MindMapNode(BusinessObject parent)
      : this()
    {
      // --- Set the data objects parent ---
      SetParentBusinessObject(parent);
    }

    /// <summary>
    /// Initializes a new <see cref="MindMapNode"/> instance.
    /// </summary>
    /// <param name="mindMap">Parent <see cref="BusinessObject"/> for the new Node.</param>
    public MindMapNode(MindMap mindMap)
      : this()
    {
      // --- Set the data objects parent ---
      SetParentBusinessObject(mindMap);

      // --- Set the projectid ---
      MindMapId = mindMap.ProjectId;
    }

    /// <summary>
    /// Initializes a new <see cref="MindMapNode"/> instance.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> holding the serialized data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> holding contextual information about the context in
    /// which the object is to be de-/serialized.
    /// </param>
    public MindMapNode(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

      // After the base constructor restores the fields, the object is marked Clean.
      this.ObjectState = BusinessObjectState.Clean;
    }

    #endregion

    #region Loader
    /// <summary>
    /// Provides a method to retrieve a new <see cref="BusinessObjectDataLoader{TObject}"/>.
    /// </summary>
    /// <returns>
    /// A new data loader for <see cref="MindMapNode"/> objects.
    /// </returns>
    public static BusinessObjectDataLoader<MindMapNode> GetLoader()
    {
      // Each call creates a new GarraToPMModel and asks it for a MindMapNode loader.
      return new GarraToPMModel().GetLoader<MindMapNode>();
    }
    #endregion

    #region Overrides

    /// <summary>
    /// Notifies listeners that the node has changed.
    /// </summary>
    public void OnPropertyValueChanged()
    {
      // Raises a changed event whose property name, old value and new value are all the same
      // literal string, so listeners learn only that the node changed; the relation insert handler
      // calls this.
      this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs("OnPropertyValueChanged", "OnPropertyValueChanged", "OnPropertyValueChanged"));
    }

    public override Image GetMemberIcon(Size size)
    {
      // Always the MindMap icon, resized to the requested size, whatever the node's content.
      return ImageUtils.ResizeImage(BusinessObjectIcons.MindMap, size, true);
    }

    /// <summary>
    /// Overrides ToString.
    /// </summary>
    /// <returns>The <see cref="MindMapNode.Description"/>.</returns>
    public override string ToString()
    {
      // Returns the short Description, which can be null.
      return (Description);
    }

    /// <summary>
    /// Initializes a <see cref="MindMapNode"/> with default values.
    /// </summary>
    public void SetNodeToDefaultStyle()
    {
      // Goes through the Font setter, so this becomes FontType "Microsoft Sans Serif", FontSize
      // 12.25 and all three style flags false; the unit and charset arguments are not stored.
      this.Font = new Font("Microsoft Sans Serif", 12.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.IsCollapsed = false;
      // ColorFlag 0 matches no case in ColorFlagImage, so a default node shows no flag.
      this.ColorFlag = 0;
      // Colours are stored as ToArgb integers, the same form SetNodeValues writes.
      this.NodeColor = Color.WhiteSmoke.ToArgb();
      this.FontColor = Color.Black.ToArgb();
      this.FrameColor = Color.Silver.ToArgb();
    }

    private void GetFloatingTopicsTextValue(TopicType topic, List<TopicType> allTopics)
    {
      // Only forwards to ResolveFloatingTopics; the two call each other to walk nested floating
      // topics.
      ResolveFloatingTopics(topic, allTopics);
    }

    private void ResolveFloatingTopics(TopicType topic, List<TopicType> allTopics)
    {
      // Depth first: each floating topic's own floating topics are handled before its text is
      // appended. For A holding B holding C, C's text is appended before B's.
      foreach (TopicType floatingTopic in topic.FloatingTopics.Topic)
      {
        if (floatingTopic.FloatingTopics != null)
        {
          GetFloatingTopicsTextValue(floatingTopic, allTopics);
        }

        if (floatingTopic.Text != null)
        {
          // Each block is a newline, the localized NODE_COMMENT label, a colon, a newline, the
          // plain text and a newline; writing LongDescription can create and register a
          // Description through InnerDescription.
          this.LongDescription += System.Environment.NewLine + ResourceManager.GetString("NODE_COMMENT") + @":" + System.Environment.NewLine + floatingTopic.Text.PlainText + System.Environment.NewLine;
          // Only floating topics with text are added to allTopics; those without text still have
          // their children visited.
          allTopics.Add(floatingTopic);
        }
      }
    }

    /// <summary>
    /// Converts the provided MindManager xml representaion of a node into a mindmapnode.
    /// </summary>
    /// <param name="topic">The <see cref="TopicType"/> retrieved from the mindmanager xml file.</param>
    /// <param name="map">the mindmap holding all available resources.</param>
    public void SetNodeValues(Topic topic, MindManagerMap map)
    {
      // Defaults are applied first, so any attribute the topic lacks keeps its default style
      // value.
      SetNodeToDefaultStyle();

      if (topic != null)
      {
        // Without topic text, Description, the notes and the font are all left at their defaults,
        // because the notes are read only inside this branch.
        if (topic.Text != null)
        {
          Description = topic.Text.PlainText;

          // The assignment after the blank line is the body of this if; notes are copied only when
          // the whole chain down to PreviewPlainText is present.
          if (topic.NotesGroup != null && topic.NotesGroup.NotesXhtmlData != null && topic.NotesGroup.NotesXhtmlData.PreviewPlainText != null)

            LongDescription = topic.NotesGroup.NotesXhtmlData.PreviewPlainText;
          if (topic.Text.Font != null)
          {
            // Style flags are copied whenever a Font element exists, but the name only when
            // present and the size only when positive, so a size of 0 keeps 12.25.
            this.IsBold = topic.Text.Font.Bold;
            this.IsItalic = topic.Text.Font.Italic;
            this.IsUnderline = topic.Text.Font.Underline;
            if (topic.Text.Font.Name != null)
              this.FontType = topic.Text.Font.Name;
            if (topic.Text.Font.Size > 0)
              this.FontSize = topic.Text.Font.Size;
            // The four array entries are passed to FromArgb in order as alpha, red, green and
            // blue, then packed into one integer by ToArgb.
            if (topic.Text.Font.Color != null)
              this.FontColor = System.Drawing.Color.FromArgb(topic.Text.Font.Color[0], topic.Text.Font.Color[1], topic.Text.Font.Color[2], topic.Text.Font.Color[3]).ToArgb();
          }
        }

        if (topic.OneImage != null)
        {
          // The image reference is cut from the first "bin/" onward to form the key into
          // map.BinaryData, so "a/bin/x.png" becomes "bin/x.png".
          int position = topic.OneImage.Image.ImageData.Item.ToString().IndexOf("bin/");
          if (position > -1 && position < (topic.OneImage.Image.ImageData.Item.ToString().Length - 1))
          {
            String imagePath = topic.OneImage.Image.ImageData.Item.ToString().Substring(position);
            if (map.BinaryData.ContainsKey(imagePath))
            {
              // The decoded image is scaled to a 32 by 32 Bitmap whatever its aspect ratio before
              // it is serialized into Image.
              Bitmap tn = new Bitmap(BinaryUtils.DeserializeImage(map.BinaryData[imagePath]), new Size(32, 32));
              this.Image = BinaryUtils.SerializeObject(tn);
            }
          }
        }

        if (topic.AttachmentGroup != null && topic.AttachmentGroup.AttachmentData != null)
        {
          // Each attachment uses the same "bin/" key rule; attachments whose key is not in
          // map.BinaryData are skipped.
          foreach (AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
          {
            int position = attachment.Item.ToString().IndexOf("bin/");
            if (position > -1 && position < (attachment.Item.ToString().Length - 1))
            {
              String attachmentPath = attachment.Item.ToString().Substring(position);
              if (map.BinaryData.ContainsKey(attachmentPath))
              {
                this.AttachedFiles.Add(attachment.FileName, map.BinaryData[attachmentPath]);
              }
            }
          }
        }


        if (topic.Task != null)
        {
          // Copied only when the topic carries a task.
          Progress = topic.Task.TaskPercentage;
        }

        if (topic.Color != null && topic.Color.FillColor != null)
        {
          // FillColor feeds NodeColor and LineColor feeds FrameColor, each using the same alpha,
          // red, green, blue order.
          NodeColor = System.Drawing.Color.FromArgb(topic.Color.FillColor[0], topic.Color.FillColor[1], topic.Color.FillColor[2], topic.Color.FillColor[3]).ToArgb();
        }
        if (topic.Color != null && topic.Color.LineColor != null)
        {
          FrameColor = System.Drawing.Color.FromArgb(topic.Color.LineColor[0], topic.Color.LineColor[1], topic.Color.LineColor[2], topic.Color.LineColor[3]).ToArgb();
        }
      }
    }

    /// <summary>
    /// The detailed <see cref="Description"/> associated with this <see cref="MindMapNode"/>.
    /// </summary>
    public override Description InnerDescription
    {
      get
      {
        // Loaded or created only once; later reads return the cached object.
        if (_innerDescription == null)
        {
          if (IsCreated == false)
          {
            // Only nodes that are not newly created query the DataModel for their Description by
            // DescriptionId.
            _innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
          }

          if (_innerDescription == null)
          {
            // When nothing is found, a new Description is created, its id is stored in
            // DescriptionId and it is added to the DataModel, so even reading a description can
            // register a new object.
            _innerDescription = new Description();
            this.DescriptionId = _innerDescription.DescriptionId;

            DataModel.Add(_innerDescription);
          }
        }

        return _innerDescription;
      }
    }

    /// <summary>
    /// The detailed <see cref="Description"/> of this <see cref="MindMapNode"/> as HTML.
    /// </summary>
    [MemberVisibility(VisibilitySection = Section.HtmlDescription)]
    public String LongDescriptionHTML
    {
      // The three LongDescription properties all go through InnerDescription, so any read or write
      // may create the Description first.
      get { return this.InnerDescription.TextHTML; }
      set { this.InnerDescription.TextHTML = value; }
    }

    /// <summary>
    /// The detailed <see cref="Description"/> of this <see cref="MindMapNode"/> as RTF.
    /// </summary>
    [MemberVisibility(VisibilitySection = Section.RtfDescription)]
    public String LongDescriptionRTF
    {
      get { return this.InnerDescription.TextRTF; }
      set { this.InnerDescription.TextRTF = value; }
    }

    /// <summary>
    /// The detailed <see cref="Description"/> of this <see cref="MindMapNode"/>.
    /// </summary>
    [MemberVisibility(Section.Description)]
    public String LongDescription
    {
      get { return this.InnerDescription.Text; }
      set { this.InnerDescription.Text = value; }
    }

    /// <summary>
    /// Overrides OnSaving to properly set the last edited by information.
    /// </summary>
    public override void OnSaving()
    {
      // The base save logic runs before the audit fields are written.
      base.OnSaving();

      Contact currentContact = Contact.CurrentContact;

      // Without a current contact none of the audit fields change.
      if (currentContact != null)
      {
        // A null CreatedByName marks the first save with a known contact; later saves keep the
        // original creator and time.
        if (CreatedByName == null)
        {
          CreatedByName = currentContact.DisplayName;
          CreatedDateTime = DateTime.Now;
        }

        LastChangedByName = currentContact.DisplayName;
        LastChangedDateTime = DateTime.Now;

        // Both name properties are passed to ValidateDbValues after being written.
        ValidateDbValues(MindMapNode.CREATEDBYNAME_PROPERTYNAME);
        ValidateDbValues(MindMapNode.LASTCHANGEDBYNAME_PROPERTYNAME);
      }
    }

    public override string ContainsString(string searchString)
    {
      // The node's own values are searched first; a non-null result is returned without looking at
      // resources.
      var valueText = base.ContainsString(searchString);

      if (valueText == null)
        foreach (Contact contact in Resources)
        {
          // Resources are searched in order and the first contact that returns a non-null text
          // ends the search.
          valueText = contact.ContainsString(searchString);
          if (valueText != null)
            break;
        }

      return valueText;
    }


    /// <summary>
    /// Copies the value of this <see cref="BusinessObject"/> and all childs into another instance of the same type.
    /// </summary>
    /// <typeparam name="T">The <see cref="Type"/> of the <see cref="BusinessObject"/> that shell be a copy of the current instance.</typeparam>
    public override void CopyHook<T>(T sourceObject)
    {
      // The base copy runs first; document links, resources and description follow in that order.
      base.CopyHook<T>(sourceObject);

      MindMapNode sourceNode = sourceObject as MindMapNode;

      CopyDocumentLinks(sourceNode);
      CopyResources(sourceNode);
      CopyDescription(sourceNode);
    }

    private void CopyDescription(MindMapNode sourceNode)
    {
      // The source's Description is copied, registered and then linked by id, so this node no
      // longer shares the source's description row.
      this._innerDescription = sourceNode.InnerDescription.Copy<Description>();
      DataModel.Add(_innerDescription);
      this.DescriptionId = _innerDescription.DescriptionId;
    }

    private void CopyDocumentLinks(MindMapNode sourceNode)
    {
      // No links are copied when the project denies document changes; this reads
      // Project.Permission and so needs a parent project.
      if (Project.Permission.DocumentModifyAllowed == false)
        return;

      // Iterates a separate list taken from the source's documents before any link is added.
      var sourceNodeDocuments = sourceNode.Documents.ToList();

      foreach (Document document in sourceNodeDocuments)
      {
        // Documents are linked only when source and target belong to the same project object.
        if (sourceNode.Project == Project)
          document.AddBusinessObjectLink(this);
      }
    }

    private void CopyResources(MindMapNode sourceNode)
    {
      // Each Add goes through _contacts_Inserted, so copying resources also creates and registers
      // one relation per contact.
      foreach (Contact contact in sourceNode.Resources)
        Resources.Add(contact);
    }

    /// <summary>
    /// Locks the <see cref="Contact"/> for editing by others.
    /// </summary>
    /// <remarks>
    /// To unlock it use <see cref="UnlockObject"/>
    /// </remarks>
    protected override void LockObject()
    {
      // Locking is skipped only when a project exists and denies mind map changes; a node without
      // a project is locked normally.
      if (this.Project != null && this.Project.Permission.MindMapModifyAllowed == false)
        return;

      base.LockObject();
    }

    /// <summary>
    /// sets the id
    /// </summary>
    /// <param name="id">mindmapnodeid</param>
    public virtual void SetMindMapNodeId(Guid id)
    {
      // Goes through the private setter, so the id change raises the usual events and can be
      // cancelled.
      this.MindMapNodeId = id;
    }

    #endregion

    #region Eventhandler

    private void _nodeContactRelation_Removed(object sender, ObserverListRemoveEventArgs<MindMapNodeContact> e)
    {
      // A relation removed from this node is also removed from the map's list, then handed to
      // DataModel.Delete.
      if (MindMap != null)
        MindMap.NodeContactRelations.Remove(e.Item);

      DataModel.Delete(e.Item);
    }

    private void _nodeContactRelation_Inserted(object sender, ObserverListInsertEventArgs<MindMapNodeContact> e)
    {
      MindMapNodeContact mindMapNodeContact = e.Item;

      // A null item is ignored, so nothing is added to the map or to the DataModel.
      if (mindMapNodeContact == null)
        return;

      // The relation is bound to this node's id and parent before it is shared, whatever values it
      // arrived with.
      mindMapNodeContact.MindMapNodeId = this.MindMapNodeId;
      mindMapNodeContact.SetParentBusinessObject(this);

      if (MindMap != null)
        MindMap.NodeContactRelations.Add(mindMapNodeContact);

      // After the map's list, the relation is handed to DataModel.Add, and then a generic change
      // is announced.
      DataModel.Add(mindMapNodeContact);

      this.OnPropertyValueChanged();
    }

    private void _contacts_Inserted(object sender, ObserverListInsertEventArgs<Contact> e)
    {
      Contact contact = e.Item;
      if (contact == null)
        return;

      // Adding a contact creates a relation with its id and this node's id; inserting it into
      // NodeContactRelations triggers the relation insert handler.
      var mindMapNodeContact = new MindMapNodeContact() { ContactId = contact.ContactId, MindMapNodeId = MindMapNodeId };
      NodeContactRelations.Add(mindMapNodeContact);
    }

    private void _contacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
    {
      Contact contact = e.Item;
      if (contact == null)
        return;
      // Walks the list backwards so removing an entry does not shift entries still to be checked;
      // every relation for this contact is removed, duplicates included.
      for (int i = NodeContactRelations.Count - 1; i >= 0; i--)
      {
        if (NodeContactRelations[i].ContactId == contact.ContactId)
          NodeContactRelations.Remove(NodeContactRelations[i].MindMapNodeContactId);
      }
    }

    #endregion

    #region IComparable<MindMapNode> Members

    int IComparable<MindMapNode>.CompareTo(MindMapNode obj)
    {
      // Any node sorts after null; otherwise the order follows OrdinalPosition, so 2 sorts after
      // 1.
      if (obj == null)
        return 1;
      else
        return (this.OrdinalPosition.CompareTo(obj.OrdinalPosition));
    }

    #endregion


    #region IProject Member
    DateTime IRangeBusinessObject.ProjectPlannedStartDate
    {
      // Always two days before the current local time.
      get { return (DateTime.Now.AddDays(-2)); }
    }
    DateTime IRangeBusinessObject.ProjectPlannedEndDate
    {
      get
      {
        // Uses the project's planned end when one exists; otherwise seven days after now, so on a
        // given day D this gives D plus seven days.
        if (Project != null &&
          Project.PlannedEndDate.HasValue)
          return Project.PlannedEndDate.Value;
        else
          return (DateTime.Now.AddDays(7));
      }
    }
    DateTime IRangeBusinessObject.PlanningStartDate
    {
      // Planning starts at the current local time.
      get { return (DateTime.Now); }
    }
    DateTime IRangeBusinessObject.PlanningEndDate
    {
      // Planning ends one day after now, so the span is always one day long.
      get { return (DateTime.Now.AddDays(1)); }
    }
    #endregion
  }
}
