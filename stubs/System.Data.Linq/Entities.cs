// Stand-in for the entity holders of LINQ to SQL (System.Data.Linq), which exists only in .NET Framework
// on Windows: EntitySet, EntityRef and the exception that the library's entity classes use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Data.Linq
{
    /// <summary>
    /// The many side of an association: calls onAdd and onRemove as entities come and go.
    /// </summary>
    public sealed class EntitySet<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> entities = new List<T>();
        private readonly Action<T> onAdd;
        private readonly Action<T> onRemove;

        public EntitySet(Action<T> onAdd, Action<T> onRemove)
        {
            this.onAdd = onAdd;
            this.onRemove = onRemove;
        }

        public void Add(T entity)
        {
            if (entities.Contains(entity))
            {
                return;
            }
            entities.Add(entity);
            onAdd(entity);
        }

        public void Remove(T entity)
        {
            if (entities.Remove(entity))
            {
                onRemove(entity);
            }
        }

        public void Assign(IEnumerable<T> entitySource)
        {
            List<T> items = new List<T>(entitySource);
            foreach (T entity in new List<T>(entities))
            {
                Remove(entity);
            }
            foreach (T entity in items)
            {
                Add(entity);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The one side of an association: loaded from its source on first access, or assigned.
    /// </summary>
    public struct EntityRef<T> where T : class
    {
        private IEnumerable<T> source;
        private T entity;
        private bool hasValue;

        internal EntityRef(IEnumerable<T> source)
        {
            this.source = source;
            entity = null;
            hasValue = false;
        }

        public T Entity
        {
            get
            {
                if (!hasValue && source != null)
                {
                    entity = source.FirstOrDefault();
                    hasValue = true;
                }
                return entity;
            }
            set
            {
                entity = value;
                hasValue = true;
            }
        }

        public bool HasLoadedOrAssignedValue
        {
            get { return hasValue; }
        }
    }

    public class ForeignKeyReferenceAlreadyHasValueException : InvalidOperationException
    {
        public ForeignKeyReferenceAlreadyHasValueException()
            : base("The foreign key cannot change while its reference is loaded or assigned.")
        {
        }
    }
}
