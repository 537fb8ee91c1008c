/*
 * Maps one row of dbo.ElementStatuses for LINQ to SQL and holds the Elements that point at it.
 * Column setters follow the usual sequence: an equal value is ignored, otherwise the Changing hook
 * runs, then PropertyChanging, the field write, PropertyChanged and the Changed hook. The Elements
 * set's attach and detach callbacks set or clear each element's ElementStatus. That in turn writes
 * the element's ElementStatus_ID, so both sides stay in step whichever one is changed.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name="dbo.ElementStatuses")]
    public partial class ElementStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Shared empty-named args reused for every PropertyChanging event, so no allocation
        /// happens per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// This primary key is not generated by the database and no AutoSync reads one back, so a
        /// new status needs its ID set before insert.
        /// </summary>
        private int _ElementStatus_ID;
        
        private string _ElementStatus_Name;
        
        private string _ElementStatus_Code;
        
        private string _ElementStatus_Info;
        
        /// <summary>
        /// One-to-many children, built in the constructor with the callbacks and kept for the life
        /// of the object.
        /// </summary>
        private EntitySet<Element> _Elements;

        partial void OnCreated();
        partial void OnElementStatus_IDChanging(int value);
        partial void OnElementStatus_IDChanged();
        partial void OnElementStatus_NameChanging(string value);
        partial void OnElementStatus_NameChanged();
        partial void OnElementStatus_CodeChanging(string value);
        partial void OnElementStatus_CodeChanged();
        partial void OnElementStatus_InfoChanging(string value);
        partial void OnElementStatus_InfoChanged();
        
        public ElementStatus()
        {
            // The callbacks must be in place before any element is added; otherwise adding would
            // not update the element's foreign key.
            this._Elements = new EntitySet<Element>(new Action<Element>(this.attach_Elements), new Action<Element>(this.detach_Elements));
            OnCreated();
        }
        
        [Column(Storage="_ElementStatus_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int ElementStatus_ID
        {
            get
            {
                return this._ElementStatus_ID;
            }
            set
            {
                // Changing this key does not rewrite ElementStatus_ID on elements already in
                // Elements, which keep the value copied when they were attached.
                if ((this._ElementStatus_ID != value))
                {
                    this.OnElementStatus_IDChanging(value);
                    this.SendPropertyChanging();
                    this._ElementStatus_ID = value;
                    this.SendPropertyChanged("ElementStatus_ID");
                    this.OnElementStatus_IDChanged();
                }
            }
        }
        
        [Column(Storage="_ElementStatus_Name", DbType="NVarChar(250)")]
        public string ElementStatus_Name
        {
            get
            {
                return this._ElementStatus_Name;
            }
            set
            {
                if ((this._ElementStatus_Name != value))
                {
                    this.OnElementStatus_NameChanging(value);
                    this.SendPropertyChanging();
                    this._ElementStatus_Name = value;
                    this.SendPropertyChanged("ElementStatus_Name");
                    this.OnElementStatus_NameChanged();
                }
            }
        }
        
        [Column(Storage="_ElementStatus_Code", DbType="NVarChar(250)")]
        public string ElementStatus_Code
        {
            get
            {
                return this._ElementStatus_Code;
            }
            set
            {
                if ((this._ElementStatus_Code != value))
                {
                    this.OnElementStatus_CodeChanging(value);
                    this.SendPropertyChanging();
                    this._ElementStatus_Code = value;
                    this.SendPropertyChanged("ElementStatus_Code");
                    this.OnElementStatus_CodeChanged();
                }
            }
        }
        
        [Column(Storage="_ElementStatus_Info", DbType="NVarChar(2000)")]
        public string ElementStatus_Info
        {
            get
            {
                return this._ElementStatus_Info;
            }
            set
            {
                if ((this._ElementStatus_Info != value))
                {
                    this.OnElementStatus_InfoChanging(value);
                    this.SendPropertyChanging();
                    this._ElementStatus_Info = value;
                    this.SendPropertyChanged("ElementStatus_Info");
                    this.OnElementStatus_InfoChanged();
                }
            }
        }
        
        [Association(Name="ElementStatuse_Element", Storage="_Elements", ThisKey="ElementStatus_ID", OtherKey="ElementStatus_ID")]
        public EntitySet<Element> Elements
        {
            get
            {
                return this._Elements;
            }
            set
            {
                // Assign fills the existing set rather than replacing it, so the callbacks remain
                // attached.
                this._Elements.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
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
        /// Runs when an element enters Elements. Setting its ElementStatus copies this status's ID
        /// into the element and removes it from any other status's set.
        /// </summary>
        private void attach_Elements(Element entity)
        {
            this.SendPropertyChanging();
            entity.ElementStatus = this;
        }
        
        private void detach_Elements(Element entity)
        {
            this.SendPropertyChanging();
            // With the reference cleared, the element side stores null in ElementStatus_ID.
            entity.ElementStatus = null;
        }
    }
}
