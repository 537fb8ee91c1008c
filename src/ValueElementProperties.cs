/*
 * Maps rows of dbo.ValueElementProperties to objects for LINQ to SQL; each row holds a text value
 * and its change time and links to one AppProperty and one Element through nullable foreign keys.
 * Each link is stored twice, as an ID column and as an EntityRef, and the code keeps the two
 * consistent. Assigning a reference rewrites its ID, and once a reference is loaded or assigned,
 * writing the ID directly throws. The reference setters also move this object between the parents'
 * ValueElementProperties sets, so the parent side stays in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.ComponentModel;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name = "dbo.ValueElementProperties")]
    public class ValueElementProperty : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ValueElementProperty_ID;

        private string _ValueElementProperty_Value;

        private System.Nullable<System.DateTime> _ValueElementProperty_TimeChange;

        private System.Nullable<int> _AppProperty_ID;

        private System.Nullable<int> _Element_ID;

        private EntityRef<AppProperty> _AppProperty;

        private EntityRef<Element> _Element;

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public ValueElementProperty()
        {
            // Empty references report HasLoadedOrAssignedValue as false, so the ID setters accept
            // values until a reference is assigned or loaded.
            this._AppProperty = default(EntityRef<AppProperty>);
            this._Element = default(EntityRef<Element>);
        }

        /// <summary>
        /// Database identity key, read back after insert; 0 until then.
        /// </summary>
        [Column(Storage = "_ValueElementProperty_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ValueElementProperty_ID
        {
            get
            {
                return this._ValueElementProperty_ID;
            }
            set
            {
                if ((this._ValueElementProperty_ID != value))
                {
                    this.SendPropertyChanging();
                    this._ValueElementProperty_ID = value;
                    this.SendPropertyChanged("ValueElementProperty_ID");
                }
            }
        }

        [Column(Storage = "_ValueElementProperty_Value", DbType = "NVarChar(2000)")]
        public string ValueElementProperty_Value
        {
            get
            {
                return this._ValueElementProperty_Value;
            }
            set
            {
                if ((this._ValueElementProperty_Value != value))
                {
                    this.SendPropertyChanging();
                    this._ValueElementProperty_Value = value;
                    this.SendPropertyChanged("ValueElementProperty_Value");
                }
            }
        }

        [Column(Storage = "_ValueElementProperty_TimeChange", DbType = "DateTime")]
        public System.Nullable<System.DateTime> ValueElementProperty_TimeChange
        {
            get
            {
                return this._ValueElementProperty_TimeChange;
            }
            set
            {
                if ((this._ValueElementProperty_TimeChange != value))
                {
                    this.SendPropertyChanging();
                    this._ValueElementProperty_TimeChange = value;
                    this.SendPropertyChanged("ValueElementProperty_TimeChange");
                }
            }
        }

        [Column(Storage = "_AppProperty_ID", DbType = "Int")]
        public System.Nullable<int> AppProperty_ID
        {
            get
            {
                return this._AppProperty_ID;
            }
            set
            {
                if ((this._AppProperty_ID != value))
                {
                    // Once the AppProperty reference is loaded or assigned, the ID can no longer
                    // be set directly; change it by assigning AppProperty, which rewrites this ID
                    // itself.
                    if (this._AppProperty.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AppProperty_ID = value;
                    this.SendPropertyChanged("AppProperty_ID");
                }
            }
        }

        [Column(Storage = "_Element_ID", DbType = "Int")]
        public System.Nullable<int> Element_ID
        {
            get
            {
                return this._Element_ID;
            }
            set
            {
                if ((this._Element_ID != value))
                {
                    // The same rule holds for Element: after the reference is loaded or assigned,
                    // set Element instead of Element_ID.
                    if (this._Element.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._Element_ID = value;
                    this.SendPropertyChanged("Element_ID");
                }
            }
        }

        [Association(Name = "AppProperty_ValueElementProperty", Storage = "_AppProperty", ThisKey = "AppProperty_ID", OtherKey = "AppProperty_ID", IsForeignKey = true)]
        public AppProperty AppProperty
        {
            get
            {
                return this._AppProperty.Entity;
            }
            set
            {
                AppProperty previousValue = this._AppProperty.Entity;
                // The second test lets even a first assignment of null go through, so the
                // reference counts as assigned afterwards and the AppProperty_ID setter then
                // throws.
                if (((previousValue != value)
                            || (this._AppProperty.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the old parent's set is told. If this
                        // object is in that set, Remove runs AppProperty's detach callback, which
                        // sets this property to null again; with the reference already null and
                        // assigned, that nested call changes nothing.
                        this._AppProperty.Entity = null;
                        previousValue.ValueElementProperties.Remove(this);
                    }
                    // Likewise the new reference is set before Add, so the attach callback's
                    // assignment of this same parent finds nothing to change.
                    this._AppProperty.Entity = value;
                    if ((value != null))
                    {
                        value.ValueElementProperties.Add(this);
                        // Writes the field, not the AppProperty_ID setter, which would throw now
                        // that the reference is assigned; for example, a parent with
                        // AppProperty_ID 7 gives 7, while an unsaved parent still gives 0.
                        this._AppProperty_ID = value.AppProperty_ID;
                    }
                    else
                    {
                        // With no parent, the foreign key becomes null.
                        this._AppProperty_ID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("AppProperty");
                }
            }
        }

        [Association(Name = "Element_ValueElementProperty", Storage = "_Element", ThisKey = "Element_ID", OtherKey = "Element_ID", IsForeignKey = true)]
        public Element Element
        {
            get
            {
                return this._Element.Entity;
            }
            set
            {
                Element previousValue = this._Element.Entity;
                // Follows the same steps as the AppProperty setter: a first assignment is always
                // accepted, and the reference is cleared before removal and set before addition.
                if (((previousValue != value)
                            || (this._Element.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Element.Entity = null;
                        previousValue.ValueElementProperties.Remove(this);
                    }
                    this._Element.Entity = value;
                    if ((value != null))
                    {
                        value.ValueElementProperties.Add(this);
                        // Written to the field directly, bypassing the Element_ID setter's check;
                        // the value is whatever Element_ID the Element holds at this moment.
                        this._Element_ID = value.Element_ID;
                    }
                    else
                    {
                        this._Element_ID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Element");
                }
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // Every change notification here uses the shared empty-name args, so handlers are
                // not told which property is about to change.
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
    }
}
