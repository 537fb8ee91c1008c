/*
 * Maps rows of the dbo.AppProperties table to objects for LINQ to SQL and links each one to the
 * ValueElementProperty rows that share its AppProperty_ID. Each mapped setter raises
 * PropertyChanging before writing its field and PropertyChanged after, and a DataContext's change
 * tracker learns of edits from these events. The child collection is an EntitySet wired to attach
 * and detach callbacks. Adding or removing a child therefore also sets or clears that child's
 * AppProperty reference, so both sides of the link stay in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name = "dbo.AppProperties")]
    public class AppProperty : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args instance with an empty property name serves every PropertyChanging
        /// event, so listeners learn that something is about to change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _AppProperty_ID;

        private string _AppProperty_Name;

        private string _AppProperty_Code;

        private string _AppProperty_Info;

        private System.Nullable<int> _TypeProperty_ID;

        private EntitySet<ValueElementProperty> _ValueElementProperties;

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public AppProperty()
        {
            // Because the set is created here with these callbacks, every Add or Remove on
            // ValueElementProperties passes through attach_ValueElementProperties or
            // detach_ValueElementProperties.
            this._ValueElementProperties = new EntitySet<ValueElementProperty>(new Action<ValueElementProperty>(this.attach_ValueElementProperties), new Action<ValueElementProperty>(this.detach_ValueElementProperties));
        }

        /// <summary>
        /// The key is generated by the database as an identity, and AutoSync.OnInsert reads the
        /// generated value back after an insert; a new, unsaved object holds 0 here.
        /// </summary>
        [Column(Storage = "_AppProperty_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int AppProperty_ID
        {
            get
            {
                return this._AppProperty_ID;
            }
            set
            {
                // Assigning the value already held raises no events, so the tracker records no
                // edit.
                if ((this._AppProperty_ID != value))
                {
                    // Changing is raised before the field is written so a tracker can capture the
                    // old state first.
                    this.SendPropertyChanging();
                    this._AppProperty_ID = value;
                    this.SendPropertyChanged("AppProperty_ID");
                }
            }
        }

        [Column(Storage = "_AppProperty_Name", DbType = "NVarChar(250)")]
        public string AppProperty_Name
        {
            get
            {
                return this._AppProperty_Name;
            }
            set
            {
                if ((this._AppProperty_Name != value))
                {
                    this.SendPropertyChanging();
                    this._AppProperty_Name = value;
                    this.SendPropertyChanged("AppProperty_Name");
                }
            }
        }

        [Column(Storage = "_AppProperty_Code", DbType = "NVarChar(250)")]
        public string AppProperty_Code
        {
            get
            {
                return this._AppProperty_Code;
            }
            set
            {
                if ((this._AppProperty_Code != value))
                {
                    this.SendPropertyChanging();
                    this._AppProperty_Code = value;
                    this.SendPropertyChanged("AppProperty_Code");
                }
            }
        }

        [Column(Storage = "_AppProperty_Info", DbType = "NVarChar(2000)")]
        public string AppProperty_Info
        {
            get
            {
                return this._AppProperty_Info;
            }
            set
            {
                if ((this._AppProperty_Info != value))
                {
                    this.SendPropertyChanging();
                    this._AppProperty_Info = value;
                    this.SendPropertyChanged("AppProperty_Info");
                }
            }
        }

        [Column(Storage = "_TypeProperty_ID", DbType = "Int")]
        public System.Nullable<int> TypeProperty_ID
        {
            get
            {
                return this._TypeProperty_ID;
            }
            set
            {
                // The lifted != treats two nulls as equal, so setting null over null raises
                // nothing.
                if ((this._TypeProperty_ID != value))
                {
                    this.SendPropertyChanging();
                    this._TypeProperty_ID = value;
                    this.SendPropertyChanged("TypeProperty_ID");
                }
            }
        }

        [Association(Name = "AppProperty_ValueElementProperty", Storage = "_ValueElementProperties", ThisKey = "AppProperty_ID", OtherKey = "AppProperty_ID")]
        public EntitySet<ValueElementProperty> ValueElementProperties
        {
            get
            {
                return this._ValueElementProperties;
            }
            set
            {
                // Assign replaces the contents of the existing set rather than the set itself, so
                // the callbacks wired in the constructor stay attached.
                this._ValueElementProperties.Assign(value);
            }
        }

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

        private void attach_ValueElementProperties(ValueElementProperty entity)
        {
            this.SendPropertyChanging();
            // Pointing the child back at this object runs the child's AppProperty setter, which
            // also copies this object's AppProperty_ID into the child's foreign key.
            entity.AppProperty = this;
        }

        private void detach_ValueElementProperties(ValueElementProperty entity)
        {
            this.SendPropertyChanging();
            // Clearing the child's reference runs its AppProperty setter, which also resets the
            // child's AppProperty_ID to null.
            entity.AppProperty = null;
        }
    }
}
