/*
 * Flattens an arbitrary info object into a CommodityDataCommonFormat by reflection. GetCommonType
 * seeds the result from the metadata, then hands it to GetProperties. GetProperties copies each
 * source property whose name matches a property of the result straight onto it, and records every
 * other one as a Property entry. Lists of partition or processor records recurse into nested
 * Property trees. Finally the item id is filled, falling back to a collected property when none is
 * given.
 */
namespace Torritix.GalveVex.Common
{
    using Torritix.GalveVex.Metadata;
    using Torritix.GalveVex.Sdk.Common.Identifiers;
    using Torritix.GalveVex.Sdk.Metadata;
    using Torritix.GalveVex.TelemetryData;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class CommodityDataCommonFormat
    {
        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// When GetCommonType is given a subCommodity other than Undefined, that value replaces the
        /// metadata's commodity type.
        /// </summary>
        public CommodityType DeviceType
        {
            get;
            set;
        } 
        /// <summary>
        /// Gets or sets the serial number of the component.
        /// </summary>
        public string PPID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of the component.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the model of the component.
        /// </summary>
        public string Model
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the manufacturer of the component.
        /// </summary>
        public string Manufacturer
        {
            get;
            set;
        }

        /// <summary>
        /// Left empty when GetCommonType is given no itemId and no DeviceInstanceID property was
        /// collected.
        /// </summary>
        public string DeviceItemId
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating is the supported device testable.
        /// </summary>
        public bool IsTestable
        {
            get;
            set;
        } = true;

        public List<string> Capability
        {
            get;
            set;
        } = new List<string>();

        public DatatypeId MetadataId
        {
            get;
            set;
        }

        public List<Property> Properties
        {
            get;
            set;
        } = new List<Property>();

        /// <summary>
        /// Child records of the same shape; neither method here fills this list.
        /// </summary>
        public List<CommodityDataCommonFormat> Devices
        {
            get;
            set;
        } = new List<CommodityDataCommonFormat>();

        /// <summary>
        /// An empty or null itemId falls back to the first value of the last property keyed
        /// "DeviceInstanceID", or null if there is none.
        /// </summary>
        public static CommodityDataCommonFormat GetCommonType<TInfo>(IDiagnosticDatatypeMetadata metadata, TInfo collectionObject, string itemId, bool isTestable = true, CommodityType subCommodity = CommodityType.Undefined)
        {
            var dataInCommonFormat = new CommodityDataCommonFormat()
            {
                Properties = new List<Property>(),
                IsTestable = isTestable,
                MetadataId = metadata.DatatypeId,
                DeviceType = subCommodity == CommodityType.Undefined ? metadata.CommodityType : subCommodity,
            };

            // Must run before the id lookup below, because that lookup reads the Properties list
            // this call fills.
            GetProperties(collectionObject, dataInCommonFormat.Properties, dataInCommonFormat);

            dataInCommonFormat.DeviceItemId = string.IsNullOrEmpty(itemId) ? dataInCommonFormat.Properties?.LastOrDefault(d => d.Key == "DeviceInstanceID")?.Value.First() : itemId;

            return dataInCommonFormat;
        }

        /// <summary>
        /// Passing null for data (as the recursive call does) turns off the direct assignment, so
        /// every property of collectionObj becomes a Property entry in dataProperties.
        /// </summary>
        private static void GetProperties<TInfo>(TInfo collectionObj, ICollection<Property> dataProperties, CommodityDataCommonFormat data)
        {
            PropertyInfo[] subProperties = collectionObj.GetType().GetProperties();
            foreach (var subProperty in subProperties)
            {
                // Some collection object will carry Parser and Descriptor that have toooo many information, in order to simply output result, will ignore those.
                if (subProperty.Name == "Parser" || subProperty.Name == "Descriptor")
                {
                    continue;
                }

                // Any reflection failure while assigning is printed to the console and rethrown,
                // which ends the whole conversion.
                try
                {
                    // Hard code for get device type outside
                    if (subProperty.Name != "DeviceType")
                    {
                        var propertyToSet = data?.GetType().GetProperty(subProperty.Name);
                        if (propertyToSet != null)
                        {
                            var dataFromClientWrapper = subProperty.GetValue(collectionObj) as IList<string>;
                            if (dataFromClientWrapper != null)
                            {
                                // The continue skips adding a Property entry, so matched values
                                // appear only on the result object.
                                propertyToSet.SetValue(data, dataFromClientWrapper.ToList());
                                continue;
                            }

                            propertyToSet.SetValue(data, subProperty.GetValue(collectionObj)?.ToString());
                            continue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    throw;
                }

                Property myProp = new Property(subProperty.Name);
                var propertyValue = subProperty.GetValue(collectionObj);

                var propertyAsList = propertyValue as IList;
                if (propertyAsList != null && propertyAsList.Count > 0)
                {
                    // The first element decides the case, so a list of these record types is
                    // expanded into nested properties rather than turned into strings.
                    if (propertyAsList[0] is PhyDiskPartitionInfo || propertyAsList[0] is ProcessorPerformance)
                    {
                        // The cast to dynamic lets both list types share one variable, and lets
                        // .Name be resolved at run time.
                        var subCollectionObjectList = propertyAsList[0] is PhyDiskPartitionInfo
                            ? propertyAsList.Cast<PhyDiskPartitionInfo>().ToList()
                            : (dynamic)propertyAsList.Cast<ProcessorPerformance>().ToList();

                        foreach (var subCollectionObject in subCollectionObjectList)
                        {
                            // Every item is added as a child of this one property.
                            myProp.Properties ??= new List<Property>();
                            myProp.Properties.Add(new Property(subCollectionObject.Name));
                            // Recurses with data null, so each record's own properties land under
                            // the child just added.
                            GetProperties(subCollectionObject, myProp.Properties[myProp.Properties.Count - 1].Properties, null);
                        }
                    }
                    else
                    {
                        // For a list of, for example, three ints, this gives three string values
                        // and the list's full type name as DataType.
                        myProp.DataType = subProperty.PropertyType.ToString();
                        foreach (var item in propertyAsList)
                        {
                            myProp.Value.Add(item.ToString());
                        }
                    }

                }
                else
                {
                    myProp.DataType = subProperty.PropertyType.ToString();
                    // Null and empty lists both end up here; an empty list gives an empty value.
                    myProp.Value = propertyAsList != null ? new List<string>() : new List<string>() { propertyValue != null ? propertyValue.ToString() : null };
                }

                dataProperties.Add(myProp);
            }
        }
    }
}
