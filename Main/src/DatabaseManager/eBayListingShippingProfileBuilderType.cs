/*
 * Converts an array of eBay API item records into a dictionary of shipping profile data objects
 * keyed by item ID. The one public method walks each item, skips those without shipping details,
 * and copies calculated-rate, cost, discount, insurance, tax and location fields into a new
 * profile. Each optional value is read only when the response flags it as specified or non-null.
 * Domestic and international service options become option records appended to one collection on
 * the profile, and the IsDomestic flag tells them apart.
 */
namespace Main.DatabaseManager
{
    using System.Collections.Generic;
    using System.Text;
    using eBayAPIManager.ebaySvc;
    using Main.DataObject;
    using Common;
    
    /// <summary>
    /// Static class, responsible for all methods that handle the creation of eBay Listing Shipping Profile Data Objects
    /// </summary>
    public class eBayListingShippingProfileBuilderType
    {
        /// <summary>
        /// Builds one shipping profile per listing that has shipping details. A null items array
        /// throws on items.Length.
        /// </summary>
        public static IDictionary<string, ShippingProfileDOType> CreateListingShippingProfileDOs(ItemType[] items)
        {
            // The capacity is only an initial size hint taken from the whole array. Skipped items
            // make the final count smaller, and an empty array gives an empty dictionary.
            IDictionary<string, ShippingProfileDOType> shippingProfileDOs = 
                new Dictionary<string, ShippingProfileDOType>(items.Length);

            // This initial builder is replaced before each use; every list below starts from a
            // fresh StringBuilder.
            StringBuilder sb = new StringBuilder();

            // A null element in the array throws when its ShippingDetails is read, which ends the
            // whole build.
            foreach (ItemType item in items)
            {
                // Items without shipping details get no dictionary entry, so a caller looking up
                // such an item ID must expect the key to be missing.
                if (item.ShippingDetails == null)
                {
                    continue;
                }

                // The Add below throws ArgumentException when two items share an ItemID and
                // ArgumentNullException when ItemID is null. Either exception escapes the method
                // instead of skipping that item.
                ShippingProfileDOType shippingProfileDO = new ShippingProfileDOType();
                // The profile is added before it is filled in, so the entry exists even if a later
                // step throws partway through.
                shippingProfileDOs.Add(item.ItemID, shippingProfileDO);
                
                // Without the calculated rate block, every CalculatedShippingRate_ field on the
                // profile keeps its default.
                if (item.ShippingDetails.CalculatedShippingRate != null)
                {
                    // For amount objects only Value is copied; no other member of the amount is
                    // read here.
                    if (item.ShippingDetails.CalculatedShippingRate.InternationalPackagingHandlingCosts != null)
                    {
                        shippingProfileDO.CalculatedShippingRate_InternationalPackagingHandlingCosts = 
                            item.ShippingDetails.CalculatedShippingRate.InternationalPackagingHandlingCosts.Value;
                    }
                    // Enum values are stored as their ToString text, which is the member name, or
                    // the number when the value has no named member.
                    if (item.ShippingDetails.CalculatedShippingRate.MeasurementUnitSpecified)
                    {
                        shippingProfileDO.CalculatedShippingRate_MeasurementUnit = 
                            item.ShippingDetails.CalculatedShippingRate.MeasurementUnit.ToString();
                    }
                    // Plain string fields are copied without any check, so a null in the response
                    // becomes null in the profile.
                    shippingProfileDO.CalculatedShippingRate_OriginatingPostalCode = 
                        item.ShippingDetails.CalculatedShippingRate.OriginatingPostalCode;
                    if (item.ShippingDetails.CalculatedShippingRate.PackagingHandlingCosts != null)
                    {
                        shippingProfileDO.CalculatedShippingRate_PackagingHandlingCosts = 
                            item.ShippingDetails.CalculatedShippingRate.PackagingHandlingCosts.Value;
                    }
                    if (item.ShippingDetails.CalculatedShippingRate.ShippingIrregularSpecified)
                    {
                        shippingProfileDO.CalculatedShippingRate_ShippingIrregular = 
                            item.ShippingDetails.CalculatedShippingRate.ShippingIrregular;
                    }
                    if (item.ShippingDetails.CalculatedShippingRate.ShippingPackageSpecified)
                    {
                        shippingProfileDO.CalculatedShippingRate_ShippingPackage = 
                            item.ShippingDetails.CalculatedShippingRate.ShippingPackage.ToString();
                    }
                }
                
                if (item.ShippingDetails.CODCost != null)
                {
                    shippingProfileDO.CODCost = item.ShippingDetails.CODCost.Value;
                }

                // Two ship-to lists are built. This one comes from ShippingDetails, and a second
                // comes from the item itself; they fill different profile fields.
                if (item.ShippingDetails.ExcludeShipToLocation != null)
                {
                    sb = new StringBuilder();
                    // The output keeps a trailing comma; for example, locations A and B become
                    // "A,B,". Readers must allow for an empty last element.
                    foreach (string excludedShipLocation in item.ShippingDetails.ExcludeShipToLocation)
                    {
                        sb.Append(excludedShipLocation);
                        sb.Append(",");
                    }
                    // An empty array gives an empty string, while a null array leaves the field
                    // unset.
                    shippingProfileDO.ExcludeShipToLocation = sb.ToString();
                }
                
                // Value-type fields rely on their paired Specified flag because they cannot be
                // null. Without the check, an unsent value would be read as the type's default,
                // false or zero, and stored as if it were real.
                if (item.ShippingDetails.GlobalShippingSpecified)
                {
                    shippingProfileDO.GlobalShipping = item.ShippingDetails.GlobalShipping;
                }
                
                // Domestic and international insurance come from separate blocks and go to
                // separate profile fields. Both follow the same fee-then-option pattern.
                if (item.ShippingDetails.InsuranceDetails != null)
                {
                    if (item.ShippingDetails.InsuranceDetails.InsuranceFee != null)
                    {
                        shippingProfileDO.InsuranceDetails_InsuranceFee = item.ShippingDetails.InsuranceDetails.InsuranceFee.Value;
                    }
                    if (item.ShippingDetails.InsuranceDetails.InsuranceOptionSpecified)
                    {
                        shippingProfileDO.InsuranceDetails_InsuranceOption = 
                            item.ShippingDetails.InsuranceDetails.InsuranceOption.ToString();
                    }
                }
                
                // A missing international insurance block leaves both international insurance
                // fields at their defaults, whatever the domestic block held.
                if (item.ShippingDetails.InternationalInsuranceDetails != null)
                {
                    if (item.ShippingDetails.InternationalInsuranceDetails.InsuranceFee != null)
                    {
                        shippingProfileDO.InternationalInsuranceDetails_InsuranceFee = 
                            item.ShippingDetails.InternationalInsuranceDetails.InsuranceFee.Value;
                    }
                    if (item.ShippingDetails.InternationalInsuranceDetails.InsuranceOptionSpecified)
                    {
                        shippingProfileDO.InternationalInsuranceDetails_InsuranceOption = 
                            item.ShippingDetails.InternationalInsuranceDetails.InsuranceOption.ToString();
                    }
                }
                
                if (item.ShippingDetails.InternationalPromotionalShippingDiscountSpecified)
                {
                    shippingProfileDO.InternationalPromotionalShippingDiscount = 
                        item.ShippingDetails.InternationalPromotionalShippingDiscount;
                }
                // The discount profile IDs are copied as-is, whether or not the matching
                // promotional discount flag was set.
                shippingProfileDO.InternationalShippingDiscountProfileID = 
                    item.ShippingDetails.InternationalShippingDiscountProfileID;

                shippingProfileDO.PaymentInstructions = item.ShippingDetails.PaymentInstructions;

                if (item.ShippingDetails.PromotionalShippingDiscountSpecified)
                {
                    shippingProfileDO.PromotionalShippingDiscount = item.ShippingDetails.PromotionalShippingDiscount;
                }
                
                // A missing sales tax block leaves the percent, state and included-in-tax flag all
                // at their defaults.
                if (item.ShippingDetails.SalesTax != null)
                {
                    if (item.ShippingDetails.SalesTax.SalesTaxPercentSpecified)
                    {
                        // The percent is cast to double with no scaling, so a percent of 8.25 is
                        // stored as 8.25, not 0.0825.
                        shippingProfileDO.SalesTax_SalesTaxPercent = (double)(item.ShippingDetails.SalesTax.SalesTaxPercent);
                    }
                    // The state is copied even when the percent was not specified, so a profile
                    // can carry a state with a default percent.
                    shippingProfileDO.SalesTax_SalesTaxState = item.ShippingDetails.SalesTax.SalesTaxState;
                    if (item.ShippingDetails.SalesTax.ShippingIncludedInTaxSpecified)
                    {
                        shippingProfileDO.SalesTax_ShippingIncludedInTax = item.ShippingDetails.SalesTax.ShippingIncludedInTax;
                    }
                }
                shippingProfileDO.ShippingDiscountProfileID = item.ShippingDetails.ShippingDiscountProfileID;

                // ShippingType is written even when not specified, so the enum default appears in
                // that case.
                shippingProfileDO.ShippingType = item.ShippingDetails.ShippingType.ToString();
                
                // ShipToLocations is read from the item, not from ShippingDetails, and a null
                // value leaves the field unset. The same trailing comma rule applies as above.
                if (item.ShipToLocations != null)
                {
                    sb = new StringBuilder();
                    foreach (string location in item.ShipToLocations)
                    {
                        sb.Append(location);
                        sb.Append(",");
                    }
                    shippingProfileDO.ShipToLocation = sb.ToString();
                }

                // Now the ShippingServiceOptions for both local (domestic) and international are populated
                // to the same ShippingServiceOption collection in the DO
                // Specify "IsDomestic" flag to denote which is what
                shippingProfileDO.ShippingServiceOptions = 
                    new MyObservableCollection<ShippingServiceOptionDOType>();
                
                // Shipping service options that are defined in the shipping details block
                if (item.ShippingDetails.ShippingServiceOptions != null)
                {
                    // Domestic options keep the order the response lists them in. They are all
                    // added before any international option, so every domestic entry comes before
                    // every international one in the collection.
                    foreach (ShippingServiceOptionsType shippingServiceOptionsType in item.ShippingDetails.ShippingServiceOptions)
                    {
                        // The option is added to the collection before its fields are set, so it
                        // is already present if filling it throws partway.
                        ShippingServiceOptionDOType shippingServiceOptionDO = new ShippingServiceOptionDOType();
                        shippingProfileDO.ShippingServiceOptions.Add(shippingServiceOptionDO);

                        // Specify if the shippingDO is Domestic and assign appropriate properties
                        shippingServiceOptionDO.IsDomestic = true;
                        
                        // Each value is copied only when the response marks it specified or
                        // non-null, so unspecified values keep the record's defaults.
                        if (shippingServiceOptionsType.ExpeditedServiceSpecified)
                        {
                            shippingServiceOptionDO.ExpeditedService = shippingServiceOptionsType.ExpeditedService;
                        }
                        if (shippingServiceOptionsType.FreeShippingSpecified)
                        {
                            shippingServiceOptionDO.FreeShipping = shippingServiceOptionsType.FreeShipping;
                        }
                        if (shippingServiceOptionsType.ShippingInsuranceCost != null)
                        {
                            shippingServiceOptionDO.ShippingInsuranceCost = shippingServiceOptionsType.ShippingInsuranceCost.Value;
                        }
                        // The service name is copied with no check and may be null.
                        shippingServiceOptionDO.ShippingService = shippingServiceOptionsType.ShippingService;
                        if (shippingServiceOptionsType.ShippingServiceAdditionalCost != null)
                        {
                            shippingServiceOptionDO.ShippingServiceAdditionalCost = 
                                shippingServiceOptionsType.ShippingServiceAdditionalCost.Value;
                        }
                        if (shippingServiceOptionsType.ShippingServiceCost != null)
                        {
                            shippingServiceOptionDO.ShippingServiceCost = shippingServiceOptionsType.ShippingServiceCost.Value;
                        }
                        // Priority is stored as given; the options are not sorted or renumbered by
                        // it here.
                        if (shippingServiceOptionsType.ShippingServicePrioritySpecified)
                        {
                            shippingServiceOptionDO.ShippingServicePriority = shippingServiceOptionsType.ShippingServicePriority;
                        }
                        if (shippingServiceOptionsType.ShippingSurcharge != null)
                        {
                            shippingServiceOptionDO.ShippingSurcharge = shippingServiceOptionsType.ShippingSurcharge.Value;
                        }
                        if (shippingServiceOptionsType.ShippingTimeMaxSpecified)
                        {
                            shippingServiceOptionDO.ShippingTimeMax = shippingServiceOptionsType.ShippingTimeMax;
                        }
                        if (shippingServiceOptionsType.ShippingTimeMinSpecified)
                        {
                            shippingServiceOptionDO.ShippingTimeMin = shippingServiceOptionsType.ShippingTimeMin;
                        }
                    }
                }

                // Any shipping service options defined in the global item element
                if (item.ShippingDetails.InternationalShippingServiceOption != null)
                {
                    // International options have no expedited, free-shipping, surcharge or
                    // shipping time fields, so those keep their defaults.
                    foreach (InternationalShippingServiceOptionsType internationalShippingServiceOptionsType in item.ShippingDetails.InternationalShippingServiceOption)
                    {
                        // Reuse same DO
                        ShippingServiceOptionDOType shippingServiceOptionDO = new ShippingServiceOptionDOType();
                        // International options are appended after all domestic ones in the same
                        // collection, in the order the response lists them.
                        shippingProfileDO.ShippingServiceOptions.Add(shippingServiceOptionDO);
                        
                        // Specify if the shippingDO is Domestic and assign appropriate properties
                        shippingServiceOptionDO.IsDomestic = false;
                        
                        if (internationalShippingServiceOptionsType.ShippingInsuranceCost != null)
                        {
                            shippingServiceOptionDO.ShippingInsuranceCost = 
                                internationalShippingServiceOptionsType.ShippingInsuranceCost.Value;
                        }
                        shippingServiceOptionDO.ShippingService = internationalShippingServiceOptionsType.ShippingService;
                        if (internationalShippingServiceOptionsType.ShippingServiceAdditionalCost != null)
                        {
                            shippingServiceOptionDO.ShippingServiceAdditionalCost = 
                                internationalShippingServiceOptionsType.ShippingServiceAdditionalCost.Value;
                        }
                        if (internationalShippingServiceOptionsType.ShippingServiceCost != null)
                        {
                            shippingServiceOptionDO.ShippingServiceCost = internationalShippingServiceOptionsType.ShippingServiceCost.Value;
                        }
                        if (internationalShippingServiceOptionsType.ShippingServicePrioritySpecified)
                        {
                            shippingServiceOptionDO.ShippingServicePriority = internationalShippingServiceOptionsType.ShippingServicePriority;
                        }
                        // A null per-option ship-to list leaves that option's ShipToLocation at
                        // its default.
                        if (internationalShippingServiceOptionsType.ShipToLocation != null)
                        {
                             // The per-option ship-to list goes through
                             // UtilsType.StringArrayToCSV, not the manual join used above, so its
                             // format may differ.
                             shippingServiceOptionDO.ShipToLocation = UtilsType.StringArrayToCSV(internationalShippingServiceOptionsType.ShipToLocation);
                        }
                    }
                }
            }
            // The result holds one entry per item that had shipping details, keyed by ItemID. No
            // value copied into it is validated or normalised here.
            return shippingProfileDOs;
        }
    }
}
