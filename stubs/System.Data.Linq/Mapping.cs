// Stand-in for the mapping attributes of LINQ to SQL (System.Data.Linq.Mapping), which exists only in
// .NET Framework on Windows: only the types and properties that the library sets. DataContext reads them.
using System;

namespace System.Data.Linq.Mapping
{
    public enum AutoSync
    {
        OnInsert
    }

    public abstract class MappingSource
    {
    }

    public sealed class AttributeMappingSource : MappingSource
    {
    }

    public sealed class DatabaseAttribute : Attribute
    {
        public string Name { get; set; }
    }

    public sealed class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    public sealed class ColumnAttribute : Attribute
    {
        public string Storage { get; set; }
        public string DbType { get; set; }
        public AutoSync AutoSync { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
        public bool CanBeNull { get; set; }
    }

    public sealed class AssociationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Storage { get; set; }
        public string ThisKey { get; set; }
        public string OtherKey { get; set; }
        public bool IsForeignKey { get; set; }
    }

    public sealed class FunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public bool IsComposable { get; set; }
    }

    public sealed class ParameterAttribute : Attribute
    {
        public string DbType { get; set; }
    }
}
