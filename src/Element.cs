/*
 * Maps one row of dbo.Elements for LINQ to SQL and sits between its children (Cars and
 * ValueElementProperty rows) and its parents (an ElementStatus and an ElementState). Column
 * setters share one sequence: an equal value is ignored, otherwise the Changing hook runs, then
 * PropertyChanging, the field write, PropertyChanged and the Changed hook. The two child
 * collections are EntitySets whose attach and detach callbacks set or clear each child's Element
 * reference, so adding a car to Cars also updates that car's key. The ElementStatus and
 * ElementState properties work from the other side: they add or remove this element in the
 * parent's Elements set and copy the parent's key into the matching foreign-key field.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name="dbo.Elements")]
    public partial class Element : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Shared empty-named args reused for every PropertyChanging event, so listeners cannot
        /// tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Database identity, read back into this field after insert.
        /// </summary>
        private int _Element_ID;
        
        private string _Element_Name;
        
        private string _Element_Code;
        
        private System.Nullable<System.Guid> _Element_GUID;
        
        private System.Nullable<System.DateTime> _Element_TimeCreation;

        private System.Nullable<System.DateTime> _Element_TimeChange;

        /// <summary>
        /// A plain nullable column that no association in this class reads or writes.
        /// </summary>
        private System.Nullable<int> _Entity_ID;

        /// <summary>
        /// Foreign key mirrored from ElementState when one is assigned, and null when none is.
        /// </summary>
        private System.Nullable<int> _ElementState_ID;
        
        private System.Nullable<int> _ElementStatus_ID;
        
        private string _Element_Info;
        
        /// <summary>
        /// Children of the Element_Car association. The set is created in the constructor with its
        /// callbacks, and the Cars setter fills it in place rather than replacing it.
        /// </summary>
        private EntitySet<Car> _Cars;
        
        private EntitySet<ValueElementProperty> _ValueElementProperties;
        
        /// <summary>
        /// Keeps the default (not loaded, not assigned) state until the first assignment or lazy
        /// load, which the ElementStatus_ID setter checks.
        /// </summary>
        private EntityRef<ElementStatus> _ElementStatus;

        private EntityRef<ElementState> _ElementState;

        /// <summary>
        /// Partial hooks that compile away unless another part of this partial class gives them a
        /// body.
        /// </summary>
        partial void OnCreated();
        partial void OnElement_IDChanging(int value);
        partial void OnElement_IDChanged();
        partial void OnElement_NameChanging(string value);
        partial void OnElement_NameChanged();
        partial void OnElement_CodeChanging(string value);
        partial void OnElement_CodeChanged();
        partial void OnElement_GUIDChanging(System.Nullable<System.Guid> value);
        partial void OnElement_GUIDChanged();
        partial void OnElement_TimeCreationChanging(System.Nullable<System.DateTime> value);
        partial void OnElement_TimeCreationChanged();
        partial void OnElement_TimeChangeChanging(System.Nullable<System.DateTime> value);
        partial void OnElement_TimeChangeChanged();
        partial void OnEntity_IDChanging(System.Nullable<int> value);
        partial void OnEntity_IDChanged();
        partial void OnElementState_IDChanging(System.Nullable<int> value);
        partial void OnElementState_IDChanged();
        partial void OnElementStatus_IDChanging(System.Nullable<int> value);
        partial void OnElementStatus_IDChanged();
        partial void OnElement_InfoChanging(string value);
        partial void OnElement_InfoChanged();

        public Element()
        {
            // The callbacks run whenever a child enters or leaves a set, so each set must be built
            // with them before any child is added.
            this._Cars = new EntitySet<Car>(new Action<Car>(this.attach_Cars), new Action<Car>(this.detach_Cars));
            this._ValueElementProperties = new EntitySet<ValueElementProperty>(new Action<ValueElementProperty>(this.attach_ValueElementProperties), new Action<ValueElementProperty>(this.detach_ValueElementProperties));
            this._ElementStatus = default(EntityRef<ElementStatus>);
            this._ElementState = default(EntityRef<ElementState>);
            OnCreated();
        }
        
        /// <summary>
        /// Generated by the database and copied back on insert through AutoSync.OnInsert. Until
        /// then it is 0, so a Car assigned to an unsaved Element copies 0 as its key at that
        /// moment.
        /// </summary>
        [Column(Storage="_Element_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Element_ID
        {
            get
            {
                return this._Element_ID;
            }
            set
            {
                if ((this._Element_ID != value))
                {
                    this.OnElement_IDChanging(value);
                    this.SendPropertyChanging();
                    this._Element_ID = value;
                    this.SendPropertyChanged("Element_ID");
                    this.OnElement_IDChanged();
                }
            }
        }
        
        [Column(Storage="_Element_Name", DbType="NVarChar(250)")]
        public string Element_Name
        {
            get
            {
                return this._Element_Name;
            }
            set
            {
                // String inequality compares contents, so an equal string leaves the object
                // unchanged and raises no events.
                if ((this._Element_Name != value))
                {
                    this.OnElement_NameChanging(value);
                    this.SendPropertyChanging();
                    this._Element_Name = value;
                    this.SendPropertyChanged("Element_Name");
                    this.OnElement_NameChanged();
                }
            }
        }
        
        [Column(Storage="_Element_Code", DbType="NVarChar(250)")]
        public string Element_Code
        {
            get
            {
                return this._Element_Code;
            }
            set
            {
                if ((this._Element_Code != value))
                {
                    this.OnElement_CodeChanging(value);
                    this.SendPropertyChanging();
                    this._Element_Code = value;
                    this.SendPropertyChanged("Element_Code");
                    this.OnElement_CodeChanged();
                }
            }
        }
        
        [Column(Storage="_Element_GUID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> Element_GUID
        {
            get
            {
                return this._Element_GUID;
            }
            set
            {
                // Lifted comparison: two nulls or two equal Guids count as no change.
                if ((this._Element_GUID != value))
                {
                    this.OnElement_GUIDChanging(value);
                    this.SendPropertyChanging();
                    this._Element_GUID = value;
                    this.SendPropertyChanged("Element_GUID");
                    this.OnElement_GUIDChanged();
                }
            }
        }
        
        [Column(Storage="_Element_TimeCreation", DbType="DateTime")]
        public System.Nullable<System.DateTime> Element_TimeCreation
        {
            get
            {
                return this._Element_TimeCreation;
            }
            set
            {
                if ((this._Element_TimeCreation != value))
                {
                    this.OnElement_TimeCreationChanging(value);
                    this.SendPropertyChanging();
                    this._Element_TimeCreation = value;
                    this.SendPropertyChanged("Element_TimeCreation");
                    this.OnElement_TimeCreationChanged();
                }
            }
        }
        
        [Column(Storage="_Element_TimeChange", DbType="DateTime")]
        public System.Nullable<System.DateTime> Element_TimeChange
        {
            get
            {
                return this._Element_TimeChange;
            }
            set
            {
                if ((this._Element_TimeChange != value))
                {
                    this.OnElement_TimeChangeChanging(value);
                    this.SendPropertyChanging();
                    this._Element_TimeChange = value;
                    this.SendPropertyChanged("Element_TimeChange");
                    this.OnElement_TimeChangeChanged();
                }
            }
        }
        
        [Column(Storage="_Entity_ID", DbType="Int")]
        public System.Nullable<int> Entity_ID
        {
            get
            {
                return this._Entity_ID;
            }
            set
            {
                if ((this._Entity_ID != value))
                {
                    this.OnEntity_IDChanging(value);
                    this.SendPropertyChanging();
                    this._Entity_ID = value;
                    this.SendPropertyChanged("Entity_ID");
                    this.OnEntity_IDChanged();
                }
            }
        }
        
        [Column(Storage="_ElementState_ID", DbType="Int")]
        public System.Nullable<int> ElementState_ID
        {
            get
            {
                return this._ElementState_ID;
            }
            set
            {
                if ((this._ElementState_ID != value))
                {
                    // While an ElementState is loaded or assigned, this key belongs to that
                    // reference, and a different value throws
                    // ForeignKeyReferenceAlreadyHasValueException. Assign through ElementState
                    // instead. Because the check sits inside the inequality test, rewriting the
                    // same value never throws.
                    if (this._ElementState.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnElementState_IDChanging(value);
                    this.SendPropertyChanging();
                    this._ElementState_ID = value;
                    this.SendPropertyChanged("ElementState_ID");
                    this.OnElementState_IDChanged();
                }
            }
        }
        
        [Column(Storage="_ElementStatus_ID", DbType="Int")]
        public System.Nullable<int> ElementStatus_ID
        {
            get
            {
                return this._ElementStatus_ID;
            }
            set
            {
                if ((this._ElementStatus_ID != value))
                {
                    // Same rule as ElementState_ID: once the status reference is loaded or
                    // assigned, change the key only through the ElementStatus property.
                    if (this._ElementStatus.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnElementStatus_IDChanging(value);
                    this.SendPropertyChanging();
                    this._ElementStatus_ID = value;
                    this.SendPropertyChanged("ElementStatus_ID");
                    this.OnElementStatus_IDChanged();
                }
            }
        }
        
        /// <summary>
        /// The column holds up to 2000 characters, and nothing here checks the length before
        /// submit.
        /// </summary>
        [Column(Storage="_Element_Info", DbType="NVarChar(2000)")]
        public string Element_Info
        {
            get
            {
                return this._Element_Info;
            }
            set
            {
                if ((this._Element_Info != value))
                {
                    this.OnElement_InfoChanging(value);
                    this.SendPropertyChanging();
                    this._Element_Info = value;
                    this.SendPropertyChanged("Element_Info");
                    this.OnElement_InfoChanged();
                }
            }
        }
        
        /// <summary>
        /// One-to-many side of Element_Car, matched on Element_ID; Car.Element is the reverse side.
        /// </summary>
        [Association(Name="Element_Car", Storage="_Cars", ThisKey="Element_ID", OtherKey="Element_ID")]
        public EntitySet<Car> Cars
        {
            get
            {
                return this._Cars;
            }
            set
            {
                // Assign fills the existing set from value instead of replacing the field, so the
                // attach and detach callbacks stay wired.
                this._Cars.Assign(value);
            }
        }
        
        [Association(Name="Element_ValueElementProperty", Storage="_ValueElementProperties", ThisKey="Element_ID", OtherKey="Element_ID")]
        public EntitySet<ValueElementProperty> ValueElementProperties
        {
            get
            {
                return this._ValueElementProperties;
            }
            set
            {
                this._ValueElementProperties.Assign(value);
            }
        }
        
        /// <summary>
        /// Many-to-one link to the status. Setting it updates ElementStatus_ID and the Elements
        /// sets of both the old and the new status.
        /// </summary>
        [Association(Name="ElementStatuse_Element", Storage="_ElementStatus", ThisKey="ElementStatus_ID", OtherKey="ElementStatus_ID", IsForeignKey=true)]
        public ElementStatus ElementStatus
        {
            get
            {
                return this._ElementStatus.Entity;
            }
            set
            {
                ElementStatus previousValue = this._ElementStatus.Entity;
                // Runs on a real change, or on the first assignment even of null, which marks the
                // reference as assigned.
                if (((previousValue != value) 
                            || (this._ElementStatus.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Cleared before Remove so that the detach_Elements callback, which sets
                        // this property to null, finds nothing to change and does not recurse.
                        this._ElementStatus.Entity = null;
                        previousValue.Elements.Remove(this);
                    }
                    this._ElementStatus.Entity = value;
                    if ((value != null))
                    {
                        // The reference is already stored, so when attach_Elements assigns this
                        // property back to value, nothing changes. Example: replacing status 2
                        // with status 3 removes the element from 2's Elements, adds it to 3's, and
                        // sets ElementStatus_ID to 3.
                        value.Elements.Add(this);
                        this._ElementStatus_ID = value.ElementStatus_ID;
                    }
                    else
                    {
                        // This key is nullable, so clearing the status stores null rather than 0,
                        // unlike Car's int key.
                        this._ElementStatus_ID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("ElementStatus");
                }
            }
        }

        /// <summary>
        /// Same pattern as ElementStatus, applied to the ElementState_Element association and its
        /// key.
        /// </summary>
        [Association(Name = "ElementState_Element", Storage = "_ElementState", ThisKey = "ElementState_ID", OtherKey = "ElementState_ID", IsForeignKey = true)]
        public ElementState ElementState
        {
            get
            {
                return this._ElementState.Entity;
            }
            set
            {
                ElementState previousValue = this._ElementState.Entity;
                if (((previousValue != value)
                            || (this._ElementState.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ElementState.Entity = null;
                        previousValue.Elements.Remove(this);
                    }
                    this._ElementState.Entity = value;
                    if ((value != null))
                    {
                        value.Elements.Add(this);
                        this._ElementState_ID = value.ElementState_ID;
                    }
                    else
                    {
                        // Clearing the state leaves ElementState_ID null.
                        this._ElementState_ID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("ElementState");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Virtual, and a no-op without subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Runs when a car enters Cars. It raises this element's PropertyChanging, then sets the
        /// car's Element, which takes the car off any previous owner and copies this element's
        /// Element_ID into it.
        /// </summary>
        private void attach_Cars(Car entity)
        {
            this.SendPropertyChanging();
            entity.Element = this;
        }
        
        /// <summary>
        /// Runs when a car leaves Cars. The car's Element becomes null and its Element_ID becomes
        /// 0.
        /// </summary>
        private void detach_Cars(Car entity)
        {
            this.SendPropertyChanging();
            entity.Element = null;
        }
        
        /// <summary>
        /// Counterpart of attach_Cars for the ValueElementProperties set: it points the child's
        /// Element at this element.
        /// </summary>
        private void attach_ValueElementProperties(ValueElementProperty entity)
        {
            this.SendPropertyChanging();
            entity.Element = this;
        }
        
        /// <summary>
        /// Clears the child's Element reference when the child leaves the set.
        /// </summary>
        private void detach_ValueElementProperties(ValueElementProperty entity)
        {
            this.SendPropertyChanging();
            entity.Element = null;
        }
    }
}
