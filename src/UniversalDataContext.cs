/*
 * Connects to the database named Universal through LINQ to SQL and exposes its
 * dbo.ASKA_SelectPeriod function as a query method. The constructors take the connection from
 * settings, from a string or from an IDbConnection, and by default share one attribute-based
 * mapping source.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Data.Linq;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "Universal")]
    public class UniversalDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// Static, so the attribute mapping is reused by every context created without an explicit
        /// mapping source.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new System.Data.Linq.Mapping.AttributeMappingSource();

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.ASKA_SelectPeriod", IsComposable = true)]
        public IQueryable<ASKA_SelectPeriodResult> ASKA_SelectPeriod([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] System.Nullable<int> p_SourceID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "DateTime")] System.Nullable<System.DateTime> p_BeginPeriod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "DateTime")] System.Nullable<System.DateTime> p_EndPeriod)
        {
            // GetCurrentMethod hands this method's attributes to CreateMethodCallQuery, which maps
            // it to the SQL function; the query runs only when enumerated, and further LINQ
            // operators composed on it become part of the SQL.
            return this.CreateMethodCallQuery<ASKA_SelectPeriodResult>(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_SourceID, p_BeginPeriod, p_EndPeriod);
        }
        public UniversalDataContext() :
                base(Navigator.Brivetia.Services.MoveFunctions.Properties.Settings.Default.UniversalConnectionString, mappingSource)
        {
        }

        public UniversalDataContext(string connection) :
                base(connection, mappingSource)
        {
        }

        public UniversalDataContext(System.Data.IDbConnection connection) :
                base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Here the mappingSource parameter hides the static field, so the caller's mapping is used
        /// instead.
        /// </summary>
        public UniversalDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        public UniversalDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }
    }
}
