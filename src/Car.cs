/*
 * Maps one row of the dbo.Cars table for LINQ to SQL and keeps it linked to its owning Element.
 * Every column setter runs the same sequence: it returns at once if the value is unchanged, then
 * runs the partial Changing hook, raises PropertyChanging, stores the field, raises
 * PropertyChanged and runs the partial Changed hook. The Element property and Element.Cars stay in
 * step through the Element class's attach and detach callbacks. The Element_ID key is copied from
 * whichever Element is assigned, and it can only be written directly while no Element has been
 * loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name="dbo.Cars")]
    public partial class Car : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging event, so raising it allocates nothing. Listeners learn only that this
        /// object is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Database-assigned identity. It stays 0 until the row is inserted, and then
        /// AutoSync.OnInsert reads the generated value back into this field.
        /// </summary>
        private int _Car_ID;
        
        private System.Nullable<int> _Car_SourceNumber;
        
        private string _Car_GarageNumber;
        
        private string _Car_Marka;
        
        private System.Nullable<int> _Car_SubVoice;
        
        private System.Nullable<int> _Car_SubPult;
        
        private System.Nullable<int> _Car_SensorEngine;
        
        private System.Nullable<int> _Car_SensorFuel;
        
        private string _Car_RegCode;

        private int _Element_ID;

        /// <summary>
        /// Reference to the owning Element. The default value is neither loaded nor assigned, and
        /// both the Element setter and the Element_ID setter test that state through
        /// HasLoadedOrAssignedValue.
        /// </summary>
        private EntityRef<Element> _Element;

        /// <summary>
        /// Partial hooks: each call compiles away unless another part of this partial class
        /// supplies a body. Changing hooks receive the new value before the field is written, and
        /// Changed hooks run after the notifications.
        /// </summary>
        partial void OnCreated();
        partial void OnCar_IDChanging(int value);
        partial void OnCar_IDChanged();
        partial void OnCar_SourceNumberChanging(System.Nullable<int> value);
        partial void OnCar_SourceNumberChanged();
        partial void OnCar_GarageNumberChanging(string value);
        partial void OnCar_GarageNumberChanged();
        partial void OnCar_MarkaChanging(string value);
        partial void OnCar_MarkaChanged();
        partial void OnCar_SubVoiceChanging(System.Nullable<int> value);
        partial void OnCar_SubVoiceChanged();
        partial void OnCar_SubPultChanging(System.Nullable<int> value);
        partial void OnCar_SubPultChanged();
        partial void OnCar_SensorEngineChanging(System.Nullable<int> value);
        partial void OnCar_SensorEngineChanged();
        partial void OnCar_SensorFuelChanging(System.Nullable<int> value);
        partial void OnCar_SensorFuelChanged();
        partial void OnCar_RegCodeChanging(string value);
        partial void OnCar_RegCodeChanged();
        partial void OnElement_IDChanging(int value);
        partial void OnElement_IDChanged();
        
        public Car()
        {
            // Reset to the default (unloaded, unassigned) reference before OnCreated runs, so any
            // OnCreated body sees no Element.
            this._Element = default(EntityRef<Element>);
            OnCreated();
        }
        
        /// <summary>
        /// Together with Element_ID this forms a two-column primary key, since both columns are
        /// marked IsPrimaryKey.
        /// </summary>
        [Column(Storage="_Car_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Car_ID
        {
            get
            {
                return this._Car_ID;
            }
            set
            {
                // Because of the inequality guard, assigning the current value raises no events
                // and runs no hooks, so the change tracker records no update.
                if ((this._Car_ID != value))
                {
                    this.OnCar_IDChanging(value);
                    // PropertyChanging must come before the field write, because the DataContext
                    // change tracker uses it to capture original values before the first
                    // modification.
                    this.SendPropertyChanging();
                    this._Car_ID = value;
                    this.SendPropertyChanged("Car_ID");
                    this.OnCar_IDChanged();
                }
            }
        }
        
        [Column(Storage="_Car_SourceNumber", DbType="Int")]
        public System.Nullable<int> Car_SourceNumber
        {
            get
            {
                return this._Car_SourceNumber;
            }
            set
            {
                // This is a lifted nullable comparison. Null to null counts as unchanged, while
                // null to 5 or 5 to null counts as a change.
                if ((this._Car_SourceNumber != value))
                {
                    this.OnCar_SourceNumberChanging(value);
                    this.SendPropertyChanging();
                    this._Car_SourceNumber = value;
                    this.SendPropertyChanged("Car_SourceNumber");
                    this.OnCar_SourceNumberChanged();
                }
            }
        }
        
        [Column(Storage="_Car_GarageNumber", DbType="NVarChar(32)")]
        public string Car_GarageNumber
        {
            get
            {
                return this._Car_GarageNumber;
            }
            set
            {
                // String inequality compares contents, so assigning an equal but distinct string
                // instance does nothing.
                if ((this._Car_GarageNumber != value))
                {
                    this.OnCar_GarageNumberChanging(value);
                    this.SendPropertyChanging();
                    this._Car_GarageNumber = value;
                    this.SendPropertyChanged("Car_GarageNumber");
                    this.OnCar_GarageNumberChanged();
                }
            }
        }
        
        [Column(Storage="_Car_Marka", DbType="NVarChar(32)")]
        public string Car_Marka
        {
            get
            {
                return this._Car_Marka;
            }
            set
            {
                if ((this._Car_Marka != value))
                {
                    this.OnCar_MarkaChanging(value);
                    this.SendPropertyChanging();
                    this._Car_Marka = value;
                    this.SendPropertyChanged("Car_Marka");
                    this.OnCar_MarkaChanged();
                }
            }
        }
        
        [Column(Storage="_Car_SubVoice", DbType="Int")]
        public System.Nullable<int> Car_SubVoice
        {
            get
            {
                return this._Car_SubVoice;
            }
            set
            {
                if ((this._Car_SubVoice != value))
                {
                    this.OnCar_SubVoiceChanging(value);
                    this.SendPropertyChanging();
                    this._Car_SubVoice = value;
                    this.SendPropertyChanged("Car_SubVoice");
                    this.OnCar_SubVoiceChanged();
                }
            }
        }
        
        [Column(Storage="_Car_SubPult", DbType="Int")]
        public System.Nullable<int> Car_SubPult
        {
            get
            {
                return this._Car_SubPult;
            }
            set
            {
                if ((this._Car_SubPult != value))
                {
                    this.OnCar_SubPultChanging(value);
                    this.SendPropertyChanging();
                    this._Car_SubPult = value;
                    this.SendPropertyChanged("Car_SubPult");
                    this.OnCar_SubPultChanged();
                }
            }
        }
        
        [Column(Storage="_Car_SensorEngine", DbType="Int")]
        public System.Nullable<int> Car_SensorEngine
        {
            get
            {
                return this._Car_SensorEngine;
            }
            set
            {
                if ((this._Car_SensorEngine != value))
                {
                    this.OnCar_SensorEngineChanging(value);
                    this.SendPropertyChanging();
                    this._Car_SensorEngine = value;
                    this.SendPropertyChanged("Car_SensorEngine");
                    this.OnCar_SensorEngineChanged();
                }
            }
        }
        
        [Column(Storage="_Car_SensorFuel", DbType="Int")]
        public System.Nullable<int> Car_SensorFuel
        {
            get
            {
                return this._Car_SensorFuel;
            }
            set
            {
                if ((this._Car_SensorFuel != value))
                {
                    this.OnCar_SensorFuelChanging(value);
                    this.SendPropertyChanging();
                    this._Car_SensorFuel = value;
                    this.SendPropertyChanged("Car_SensorFuel");
                    this.OnCar_SensorFuelChanged();
                }
            }
        }
        
        [Column(Storage="_Car_RegCode", DbType="NVarChar(32)")]
        public string Car_RegCode
        {
            get
            {
                return this._Car_RegCode;
            }
            set
            {
                if ((this._Car_RegCode != value))
                {
                    this.OnCar_RegCodeChanging(value);
                    this.SendPropertyChanging();
                    this._Car_RegCode = value;
                    this.SendPropertyChanged("Car_RegCode");
                    this.OnCar_RegCodeChanged();
                }
            }
        }
        
        /// <summary>
        /// This is the second half of the composite key and also the foreign key to Element. Its
        /// value mirrors the assigned Element's Element_ID.
        /// </summary>
        [Column(Storage="_Element_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
                    // Once an Element is loaded or assigned, a different key value throws
                    // ForeignKeyReferenceAlreadyHasValueException. Change the Element property
                    // instead, since it updates this field itself. Writing the same value never
                    // reaches this check.
                    if (this._Element.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnElement_IDChanging(value);
                    this.SendPropertyChanging();
                    this._Element_ID = value;
                    this.SendPropertyChanged("Element_ID");
                    this.OnElement_IDChanged();
                }
            }
        }
        
        /// <summary>
        /// Many-to-one side of the Element_Car association, with Element.Cars as the matching
        /// one-to-many side.
        /// </summary>
        [Association(Name="Element_Car", Storage="_Element", ThisKey="Element_ID", OtherKey="Element_ID", IsForeignKey=true)]
        public Element Element
        {
            get
            {
                return this._Element.Entity;
            }
            set
            {
                Element previousValue = this._Element.Entity;
                // The second test lets the first assignment run even when both values are null.
                // Setting null on a fresh Car therefore still marks the reference as assigned and
                // writes 0 into Element_ID.
                if (((previousValue != value) 
                            || (this._Element.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove because Remove fires
                        // Element.detach_Cars, which sets this property to null again. With the
                        // entity already null and marked assigned, that nested call sees no change
                        // and returns instead of recursing.
                        this._Element.Entity = null;
                        previousValue.Cars.Remove(this);
                    }
                    // The new value is stored before Add for the same reason: Add fires
                    // attach_Cars, which sets this property back to value and so changes nothing.
                    this._Element.Entity = value;
                    if ((value != null))
                    {
                        value.Cars.Add(this);
                        // This writes the field rather than the Element_ID property, which skips
                        // that property's throw check and its notifications. Example: moving a car
                        // from Element 5 to Element 9 removes it from 5's Cars, adds it to 9's
                        // Cars, and leaves Element_ID at 9.
                        this._Element_ID = value.Element_ID;
                    }
                    else
                    {
                        // With no owner, the key falls back to 0, the int default.
                        this._Element_ID = default(int);
                    }
                    this.SendPropertyChanged("Element");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Virtual so a subclass can change how the event is raised. It does nothing when no
        /// handler is subscribed.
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
                // Unlike the shared changing args, each call here creates a new args object that
                // carries the property name.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
