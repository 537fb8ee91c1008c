/*
 * Exposes the GlobeRSU database through LINQ to SQL. Each constructor hands a connection and a
 * mapping to DataContext and then calls the OnCreated hook. The Table properties give query and
 * change-tracking access to the six mapped entity types, and three methods call scalar database
 * functions. Unless a caller passes its own MappingSource, all instances share one attribute-based
 * mapping built from the Table, Column, Association and Function attributes.
 */
using System;
using System.Reflection;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    [Database(Name = "GlobeRSU")]
    public partial class GlobeDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// Static, so the mapping model read from attributes is reused across contexts rather than
        /// rebuilt for each one.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        partial void OnCreated();

        /// <summary>
        /// The connection string comes from the application setting GlobeRSUConnectionString.
        /// </summary>
        public GlobeDataContext() : 
                base(global::Navigator.Brivetia.Services.MoveFunctions.Properties.Settings.Default.GlobeRSUConnectionString, mappingSource)
        {
            OnCreated();
        }

        public GlobeDataContext(string connection) : 
                base(connection, mappingSource)
        {
            OnCreated();
        }

        public GlobeDataContext(System.Data.IDbConnection connection) : 
                base(connection, mappingSource)
        {
            OnCreated();
        }

        public GlobeDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
            OnCreated();
        }

        public GlobeDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
            OnCreated();
        }

        public System.Data.Linq.Table<Car> Cars
        {
            get
            {
                // GetTable returns this context's table for the type. Queries built on it run only
                // when enumerated.
                return this.GetTable<Car>();
            }
        }

        public System.Data.Linq.Table<Element> Elements
        {
            get
            {
                return this.GetTable<Element>();
            }
        }

        public System.Data.Linq.Table<ElementStatus> ElementStatus
        {
            get
            {
                return this.GetTable<ElementStatus>();
            }
        }

        public System.Data.Linq.Table<ElementState> ElementStates
        {
            get
            {
                return this.GetTable<ElementState>();
            }
        }

        public System.Data.Linq.Table<AppProperty> AppProperties
        {
            get
            {
                return this.GetTable<AppProperty>();
            }
        }

        public System.Data.Linq.Table<ValueElementProperty> ValueElementProperties
        {
            get
            {
                return this.GetTable<ValueElementProperty>();
            }
        }

        /// <summary>
        /// Marked composable, so besides direct calls it can appear inside a LINQ query and be
        /// translated into SQL.
        /// </summary>
        [Function(Name="dbo.GetPropertyValue", IsComposable=true)]
        public string GetPropertyValue([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ElementID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(250)")] string p_PropertyCode)
        {
            // GetCurrentMethod lets ExecuteMethodCall find this method's Function and Parameter
            // attributes. The arguments follow declaration order, and the scalar result comes back
            // in ReturnValue.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ElementID, p_PropertyCode);
            // A database NULL comes back as a null string.
            return ((string)(result.ReturnValue));
        }

        [Function(Name="dbo.Car_GetElementIDByGarageNumber", IsComposable=true)]
        public System.Nullable<int> Car_GetElementIDByGarageNumber([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string p_GarageNumber)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_GarageNumber);
            // The cast to a nullable int gives null when the function returns NULL.
            return ((System.Nullable<int>)(result.ReturnValue));
        }

        [Function(Name="dbo.Car_GetSourceByGarageNumberExt", IsComposable=true)]
        public System.Nullable<int> Car_GetSourceByGarageNumberExt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string p_GarageNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string p_Login)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_GarageNumber, p_Login);
            return ((System.Nullable<int>)(result.ReturnValue));
        }
    }
}
