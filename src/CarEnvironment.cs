/*
 * Loads one car's details and its stored property values from the Globe data context, so that
 * callers can read a property by its code through the indexer. The constructor queries cars with
 * the given garage number whose element status ID is below 3. It copies fields from the first
 * match only and fills a dictionary from that element's property rows. MoveHistory uses it to read
 * the jump-speed property before it filters positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class CarEnvironment
    {
        public int ID;
        public int Element_ID;
        public string Code;
        public string Name;
        public string StateCode;
        public string StatusCode;
        public string Info;
        public int SourceNumber;
        public string GarageNumber;
        public string Marka;
        public string RegCode;
        /// <summary>
        /// Keyed by property code. When two rows share a code, the later row overwrites the earlier
        /// one. Stays null if no car matched.
        /// </summary>
        public Dictionary<string, string> theProperties;
                
        public CarEnvironment(GlobeDataContext GlobeDB, string GarageNumber, string UserName)
        {
           foreach (var xCar in GlobeDB.Cars.Where(a => a.Car_GarageNumber == GarageNumber && a.Element.ElementStatus.ElementStatus_ID<3))
           {
               Element_ID = xCar.Element_ID;
               ID = xCar.Car_ID;
               Code = xCar.Element.Element_Code;
               Name = xCar.Element.Element_Name;
               StateCode = xCar.Element.ElementState.ElementState_Code;
               StatusCode = xCar.Element.ElementStatus.ElementStatus_Code;
               Info = xCar.Element.Element_Info;
               this.GarageNumber = xCar.Car_GarageNumber;
               // A null source number becomes -1.
               SourceNumber = (xCar.Car_SourceNumber.HasValue) ? xCar.Car_SourceNumber.Value : -1;
               Marka = xCar.Car_Marka;
               RegCode = xCar.Car_RegCode;
               theProperties = new Dictionary<string, string>();

               foreach (var prp in GlobeDB.ValueElementProperties.Where(v => v.Element_ID == xCar.Element_ID))
               {
                   theProperties[prp.AppProperty.AppProperty_Code] = prp.ValueElementProperty_Value;
               }
               // The break keeps only the first matching car. With no match, every field keeps its
               // default value.
               break;
           }
        }

        public string this[string Property]
        {
            get
            {
                // An absent code yields String.Empty rather than an exception, and ConvertToInt32
                // in MoveHistory turns that into its default.
                if (theProperties.ContainsKey(Property))
                    return theProperties[Property];
                return String.Empty;
            }
        }
    }
}
