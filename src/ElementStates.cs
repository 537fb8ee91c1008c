/*
 * Maps rows of dbo.ElementStates to objects for LINQ to SQL and exposes the Element rows that
 * share its ElementState_ID as an EntitySet. Setters raise PropertyChanging before each real
 * change and PropertyChanged after it, which gives a DataContext's change tracker what it needs.
 * Adding an Element to Elements or removing one runs callbacks that set or clear that Element's
 * ElementState reference, so the link is kept from both ends.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Table(Name = "dbo.ElementStates")]
    public class ElementState : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging event; its empty name means handlers cannot tell which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ElementState_ID;

        private string _ElementState_Name;

        private string _ElementState_Code;

        private string _ElementState_Info;

        private System.Nullable<int> _Entity_ID;

        private EntitySet<Element> _Elements;

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public ElementState()
        {
            // Wires attach_Elements and detach_Elements into the set so every Add and Remove
            // updates the Element's back reference.
            this._Elements = new EntitySet<Element>(new Action<Element>(this.attach_Elements), new Action<Element>(this.detach_Elements));
        }

        /// <summary>
        /// Unlike AppProperty_ID, this key is not generated by the database: whatever value the
        /// object holds at insert is written, and that is 0 if it was never set.
        /// </summary>
        [Column(Storage = "_ElementState_ID", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int ElementState_ID
        {
            get
            {
                return this._ElementState_ID;
            }
            set
            {
                // An equal value raises no events, so nothing is recorded as changed.
                if ((this._ElementState_ID != value))
                {
                    this.SendPropertyChanging();
                    this._ElementState_ID = value;
                    this.SendPropertyChanged("ElementState_ID");
                }
            }
        }

        [Column(Storage = "_ElementState_Name", DbType = "NVarChar(250)")]
        public string ElementState_Name
        {
            get
            {
                return this._ElementState_Name;
            }
            set
            {
                if ((this._ElementState_Name != value))
                {
                    this.SendPropertyChanging();
                    this._ElementState_Name = value;
                    this.SendPropertyChanged("ElementState_Name");
                }
            }
        }

        [Column(Storage = "_ElementState_Code", DbType = "NVarChar(250)")]
        public string ElementState_Code
        {
            get
            {
                return this._ElementState_Code;
            }
            set
            {
                if ((this._ElementState_Code != value))
                {
                    this.SendPropertyChanging();
                    this._ElementState_Code = value;
                    this.SendPropertyChanged("ElementState_Code");
                }
            }
        }

        [Column(Storage = "_ElementState_Info", DbType = "NVarChar(2000)")]
        public string ElementState_Info
        {
            get
            {
                return this._ElementState_Info;
            }
            set
            {
                if ((this._ElementState_Info != value))
                {
                    this.SendPropertyChanging();
                    this._ElementState_Info = value;
                    this.SendPropertyChanged("ElementState_Info");
                }
            }
        }

        [Column(Storage = "_Entity_ID", DbType = "Int")]
        public System.Nullable<int> Entity_ID
        {
            get
            {
                return this._Entity_ID;
            }
            set
            {
                // Setting null when the field already holds null raises nothing, because the
                // lifted != treats two nulls as equal.
                if ((this._Entity_ID != value))
                {
                    this.SendPropertyChanging();
                    this._Entity_ID = value;
                    this.SendPropertyChanged("Entity_ID");
                }
            }
        }

        [Association(Name = "ElementState_Element", Storage = "_Elements", ThisKey = "ElementState_ID", OtherKey = "ElementState_ID")]
        public EntitySet<Element> Elements
        {
            get
            {
                return this._Elements;
            }
            set
            {
                // Assign swaps the contents of the existing set, keeping the same instance and its
                // attach and detach callbacks.
                this._Elements.Assign(value);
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

        private void attach_Elements(Element entity)
        {
            // PropertyChanging on this state comes first, before the Element is pointed back at
            // it.
            this.SendPropertyChanging();
            entity.ElementState = this;
        }

        private void detach_Elements(Element entity)
        {
            this.SendPropertyChanging();
            // Clears the back reference of an Element that has left the set.
            entity.ElementState = null;
        }
    }
}
