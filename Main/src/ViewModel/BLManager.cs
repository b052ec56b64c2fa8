/*
 * Holds the application's business operations as static methods built on the DbManager data helper
 * and a per-seller eBay API client. It reads settings, relists ended listings under automation
 * rules, submits due scheduled listings, merges products, and maps eBay transactions. It also
 * pulls messages, disputes and orders into the database, builds sales reports, recalculates
 * inventory, expands ad templates, upgrades the database on a version change, and reads marker
 * comments out of imported descriptions. Most methods read rows through DbManager, change DataRow
 * columns in memory, then write the table back with SaveChanges. Per-seller work filters
 * seller-account rows by the selected user IDs and builds a client from each row's auth token and
 * site. Errors travel back in merged response objects, and many changes finish by recalculating
 * inventory for a product's whole revision and merge family.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Common;
using System.IO.Compression;
using Main.DatabaseManager;
using Main.Helper;
#endregion USING

namespace Main.ViewModel
{
    /// <summary>
    /// This is a utility class for all the business logic for Main
    /// </summary>
    public class BLManager : BaseViewModel
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Owner object</param>
        public BLManager(BaseViewModel owner) : base(owner) { }
        #endregion CONSTRUCTOR

        #region EMAIL
        /// <summary>
        /// Read the email configuration from the database
        /// </summary>
        /// <returns></returns>
        public static Main.DataObject.EmailConfigDOType ReadEmailConfig()
        {
            // Returns null when the EmailConfig setting is missing or blank, so callers must
            // handle a null configuration. Otherwise the setting is read as comma-separated
            // Name=Value pairs, with names matched case-insensitively and unknown names ignored.
            // For example, "ServerName=mail,Port=25,UseSSL=true" gives ServerName "mail", Port
            // "25" kept as text, and UseSSL true. A name given twice keeps its last value, and
            // fields that are not named keep the data object's defaults.
            Main.DataObject.EmailConfigDOType emailConfig = null;
            string emailSetting = DbManager.GetSettingValue(Main.DataObject.SettingNameEnum.EmailConfig);
            if (string.IsNullOrWhiteSpace(emailSetting) == false)
            {
                emailConfig = new Main.DataObject.EmailConfigDOType();
                string[] emailProperties = emailSetting.Split(",".ToCharArray());
                foreach (string emailProperty in emailProperties)
                {
                    string[] nameValue = emailProperty.Split("=".ToCharArray());
                    if (nameValue[0].Equals("ServerName", StringComparison.CurrentCultureIgnoreCase))
                    {
                        emailConfig.ServerName = nameValue[1];
                    }
                    else if (nameValue[0].Equals("Port", StringComparison.CurrentCultureIgnoreCase))
                    {
                        emailConfig.Port = nameValue[1];
                    }
                    else if (nameValue[0].Equals("UserName", StringComparison.CurrentCultureIgnoreCase))
                    {
                        emailConfig.UserName = nameValue[1];
                    }
                    else if (nameValue[0].Equals("Password", StringComparison.CurrentCultureIgnoreCase))
                    {
                        emailConfig.Password = nameValue[1];
                    }
                    else if (nameValue[0].Equals("UseSSL", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // bool.Parse accepts only "true" or "false" in any letter case. Any other
                        // text, such as "yes", throws a FormatException out of this method.
                        emailConfig.UseSSL = bool.Parse(nameValue[1]);
                    }
                }
            }
            return emailConfig;
        }
        #endregion EMAIL

        #region INIT SYSTEM
        /// <summary>
        /// Initialize the system 
        /// </summary>
        public static void InitSystem()
        {
            // Each step is delegated to DbManager in a fixed order: default views first, then the
            // system tasks queue, then the plan saying when those queued tasks run.
            DbManager.InsertDefaultViews(); //Insert default views in the Views and ViewColumns table
            DbManager.InsertSystemTasksInQueue(); //Insert system tasks in the tasks queue
            DbManager.SaveSystemTasksSchedulingPlan(); //When the tasks should be performed
        }
        #endregion INIT SYSTEM

        #region LISTING AUTOMATION

        /// <summary>
        /// Execute the repeat listing
        /// </summary>
        /// <param name="listingID">ListingID</param>
        /// <returns></returns>
        public static UseCaseResponseType ExecuteListingAutomationRule(long listingID)
        {
            // The method relists one ended listing according to its automation rule. It finds the
            // rule link, checks that the listing has ended and that the rule is enabled, and can
            // skip a fully sold listing. It adjusts quantity, prices and delay in memory and then
            // submits through the listing editor. The outcome is written to the rule-link row as
            // its ExecutionStatus and, on success, the new eBay item ID. Early exits return an
            // error in the response and, apart from the missing-rule case, also save the status
            // text on the rule-link row.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            //Read the listing rule specified for this listing.
            string listingMessage = string.Empty;
            // Only the first rule row for the listing is used. When there is no rule, an error is
            // returned without writing anything to the database.
            DataTable dtListingRule = DbManager.GetListingRuleByListingID(listingID);
            if (dtListingRule == null || dtListingRule.Rows.Count == 0)
            {
                //No Rule
                listingMessage = "Listing ID: " + listingID + " does not have any associated automation rule in database.";
                useCaseResponse.AddErrorMessage(listingMessage);
                return useCaseResponse;
            }
            DataRow drListingRule = dtListingRule.Rows[0];

            //Update the execution time in any case
            drListingRule["ExecutionTime"] = DateTime.UtcNow;

            //Read the corresponding listing
            DataTable dtListing = DbManager.GetListingByListingID(listingID);
            // The ExecutionTime stamp set above lives only in memory until one of the SaveChanges
            // calls on dtListingRule below. The early return for a listing that has not yet ended
            // skips every save, so in that case the stamp is dropped.
            if (dtListing == null || dtListing.Rows.Count == 0)
            {
                listingMessage = "Rule execution failed because the listing is no longer in database. Listing ID: " + listingID;
                drListingRule["ExecutionStatus"] = listingMessage;
                DbManager.SaveChanges(dtListingRule, TableNamesEnum.ListingRules.ToString());
                useCaseResponse.AddErrorMessage(listingMessage);
                return useCaseResponse; //No listing
            }
            // A listing with no EndTime, or one whose EndTime is later than the local clock,
            // counts as still live. For such a listing the method returns the empty, successful
            // response and records nothing. EndTime is compared with DateTime.Now here, not with
            // UTC.
            DataRow drListing = dtListing.Rows[0];

            //Has the listing ended already
            if ((drListing["EndTime"] == DBNull.Value) || (Convert.ToDateTime(drListing["EndTime"]) > DateTime.Now))
            {
                //Listing has not yet ended. So there is no work to do here.
                return useCaseResponse;
            }

            //Read the listing automation rule
            string eBayItemID = drListing["eBayItemID"] as string;
            // The automation rule is looked up by the RuleID stored on the rule link. Rows[0] is
            // read without a count check, so the rule row has to exist once a link points at it.
            Int64 ruleID = Convert.ToInt64(drListingRule["RuleID"]);
            DataTable dtListingAutomationRule = DbManager.GetListingAutomationRuleByID(ruleID);
            DataRow drListingAutomationRule = dtListingAutomationRule.Rows[0];

            //Is the rule disabled?
            bool? isDisabled = drListingAutomationRule["IsDisabled"] as bool?;
            // The rule flags are read with "as bool?", so a DBNull column becomes null and
            // GetValueOrDefault gives false. A rule with no IsDisabled value therefore counts as
            // enabled, and the same null handling applies to every flag below.
            if (isDisabled.GetValueOrDefault() && isDisabled != null)
            {
                listingMessage = "Rule execution failed because the rule is currently disabled. Listing ID: " + listingID;
                drListingRule["ExecutionStatus"] = listingMessage;
                DbManager.SaveChanges(dtListingRule, TableNamesEnum.ListingRules.ToString());
                useCaseResponse.AddErrorMessage(listingMessage);
                return useCaseResponse;
            }

            //Has it sold?
            int totalQtySold = DbManager.GetQuantitySoldForItem(eBayItemID);
            // The sold quantity comes from stored transactions for the listing's eBay item ID,
            // while the listed quantity comes from the listing row. Both numbers feed the unsold
            // check and the new quantity below.
            int totalQtyInListing = Convert.ToInt32(drListing["Quantity"]);

            //Should we skip prior to checking if it resold
            bool? executeOnlyIfUnsold = drListingAutomationRule["ExecuteOnlyIfUnsold"] as bool?;
            // ExecuteOnlyIfUnsold skips the relist when everything sold. With Quantity 5 and 5
            // sold, the skip status is saved and an error returned; with 3 sold, the rule goes on.
            // The test is equality, so a sold count above the listed quantity also goes on.
            if (executeOnlyIfUnsold.GetValueOrDefault() && executeOnlyIfUnsold != null)
            {
                if (totalQtySold == totalQtyInListing)
                {
                    listingMessage = "Rule execution skipped because the listing had no quantity unsold. Listing ID: " + listingID;
                    drListingRule["ExecutionStatus"] = listingMessage;
                    DbManager.SaveChanges(dtListingRule, TableNamesEnum.ListingRules.ToString());
                    useCaseResponse.AddErrorMessage(listingMessage);
                    return useCaseResponse;
                }
            }

            //Set the quantity to the total quantity sold
            bool? originalQty = drListingAutomationRule["OriginalQuantity"] as bool?;
            // When OriginalQuantity is false, the relist offers only what is left: Quantity 5 with
            // 3 sold becomes 2. When the flag is true or null, the listing's own Quantity is kept.
            // The row changes only in memory and is handed to the editor below; it is not saved
            // here.
            if (!(originalQty.GetValueOrDefault()) && originalQty != null)
            {
                drListing["Quantity"] = totalQtyInListing - totalQtySold;
            }

            //Update the price if required
            bool? originalPrice = drListingAutomationRule["OriginalPrice"] as bool?;
            // When OriginalPrice is false and NewPricePercentage is set, StartPrice and
            // BuyItNowPrice each move by that percentage of themselves, and a null price is left
            // as it is. With 10 percent, a start price of 20 becomes 20 + 20 × 10 / 100 = 22. A
            // value of -25 turns 20 into 15.
            if (!(originalPrice.GetValueOrDefault()) && originalPrice != null)
            {
                if (drListingAutomationRule["NewPricePercentage"] != DBNull.Value)
                {
                    if (drListing["StartPrice"] != DBNull.Value)
                    {
                        decimal startPrice = Convert.ToDecimal(drListing["StartPrice"]);
                        startPrice = startPrice + ((startPrice * Convert.ToDecimal(drListingAutomationRule["NewPricePercentage"])) / 100);
                        drListing["StartPrice"] = startPrice;
                    }
                    if (drListing["BuyItNowPrice"] != DBNull.Value)
                    {
                        decimal buyItNowPrice = Convert.ToDecimal(drListing["BuyItNowPrice"]);
                        buyItNowPrice = buyItNowPrice + ((buyItNowPrice * Convert.ToDecimal(drListingAutomationRule["NewPricePercentage"])) / 100);
                        drListing["BuyItNowPrice"] = buyItNowPrice;
                    }
                }
            }

            // By default the submit happens at once and scheduleTime holds the current UTC time.
            // Only a rule whose Immediately flag is false changes these two values.
            bool scheduleForFuture = false;
            DateTime scheduleTime = DateTime.UtcNow;

            //Schedule For Later?
            bool? immediately = drListingAutomationRule["Immediately"] as bool?;
            if (!(immediately.GetValueOrDefault()) && immediately != null)
            {
                // A delay saved with empty fields is stored as null and read as 0, as the rule editor shows it.
                int hours = drListingAutomationRule["Hours"] == DBNull.Value ? 0 : Convert.ToInt32(drListingAutomationRule["Hours"]);
                int minutes = drListingAutomationRule["Minutes"] == DBNull.Value ? 0 : Convert.ToInt32(drListingAutomationRule["Minutes"]);
                // Delay example: Hours 2 and Minutes 30, run at 10:00 UTC, give 12:30 UTC. That
                // value is written to the listing row's ScheduleTime in UTC and converted to local
                // time when handed to the editor.
                scheduleTime = DateTime.UtcNow.AddHours(hours).AddMinutes(minutes);
                drListing["ScheduleTime"] = scheduleTime;
                scheduleForFuture = true;
            }

            // The relist is driven through the listing editor's view model, created with no owner.
            // The finally block closes it in every case, and any exception still reaches the
            // caller after the close.
            CreateListingViewModel createListingVM = new CreateListingViewModel(null);
            try
            {
                // The editor takes the listing row as the rule changed it (quantity, prices).
                createListingVM.Initialize(ListingModesEnum.Relist, Convert.ToInt64(drListing["ListingID"]), drListing);
                // Initialize is followed by polling every 500 ms until the view model reports that
                // it is ready. The calling thread is blocked for the whole wait.
                while (createListingVM.IsInitializationCompleted == false)
                {
                    System.Threading.Thread.Sleep(500);
                }
                // The rule's scheduling choice is set on the initialized editor before submitting,
                // so the submit sees the delay worked out above.
                createListingVM.CreateListingForSchedulingViewModelObj.UseWLScheduling = scheduleForFuture;
                createListingVM.CreateListingForSchedulingViewModelObj.ScheduleTime = scheduleTime.ToLocalTime();
                string listingSubmitMessage = string.Empty;
                // Success requires two things: the message collection must report success when
                // read here, before the submit, and StartSubmitListing must return true. When the
                // submit refuses, its own message text starts the status.
                bool isSuccessful = createListingVM.CreateListingSubmissionResultsViewModelObj.MessageCollection.IsSuccessful();
                if (createListingVM.StartSubmitListing() == false)
                {
                    listingSubmitMessage = createListingVM.Message.Content;
                    isSuccessful = false;
                }
                // Every submission message is appended on its own line as "Type: text" and also
                // copied into the returned response. Warnings from a successful submit therefore
                // reach both the rule's status and the caller.
                foreach (AbstractMessageType message in createListingVM.CreateListingSubmissionResultsViewModelObj.MessageCollection.Messages)
                {
                    if (!string.IsNullOrWhiteSpace(listingSubmitMessage))
                    {
                        listingSubmitMessage += Environment.NewLine;
                    }
                    listingSubmitMessage = listingSubmitMessage + message.MessageType.ToString() + ": " + message.Content;
                    useCaseResponse.AddMessage(message);
                }
                if (isSuccessful)
                {
                    //Borrow from listing?
                    bool? willBorrow = drListingAutomationRule["WillBorrow"] as bool?;
                    // WillBorrow links the same rule to the new listing row, looked up by the item
                    // ID the editor holds after the submit. Rows[0] is read unchecked, so that
                    // listing row has to exist once the submit succeeded.
                    if (willBorrow.GetValueOrDefault() && willBorrow != null)
                    {
                        DataTable dtListingRow = DbManager.GetListingByeBayItemID(createListingVM.Item.ItemID);
                        Int64 newListingID = Convert.ToInt64(dtListingRow.Rows[0]["ListingID"]);
                        DbManager.SaveListingRule(newListingID, ruleID);
                    }
                    // The rule-link row records the new eBay item ID. Its status is the fixed
                    // success text unless the submit produced messages, in which case those
                    // messages become the status.
                    drListingRule["eBayItemID"] = createListingVM.Item.ItemID;
                    if (string.IsNullOrWhiteSpace(listingSubmitMessage))
                    {
                        drListingRule["ExecutionStatus"] = "Rule successfully executed.";
                    }
                    else
                    {
                        drListingRule["ExecutionStatus"] = listingSubmitMessage;
                    }
                }
                else
                {
                    // On failure, the rule-link row loses its item ID and keeps only the collected
                    // messages as its status.
                    drListingRule["eBayItemID"] = DBNull.Value;
                    drListingRule["ExecutionStatus"] = listingSubmitMessage;
                }
                // A failed status save adds an error to the response but does not stop the
                // inventory step that follows.
                if (DbManager.SaveChanges(dtListingRule, TableNamesEnum.ListingRules.ToString()) == false)
                {
                    listingMessage = "An error occurred updating the status of the automation rule on ListingID: " + listingID;
                    useCaseResponse.AddErrorMessage(listingMessage);
                }
                // The product's inventory family is recalculated after every submit attempt,
                // whether it worked or not.
                CalculateInventoryForLatestVersionOfProduct(Convert.ToInt64(drListing["ProductID"]));
            }
            finally
            {
                createListingVM.CloseCommand.Execute(null);
            }
            return useCaseResponse;
        }

        /// <summary>
        /// Submits, through the listing editor, each scheduled (WL-) listing whose schedule time
        /// has come. One that eBay took gets eBay's item ID; each is stamped as processed, and one
        /// that could not be submitted also gets the reason as its scheduling error.
        /// </summary>
        public static void SubmitDueScheduledListings()
        {
            // Each due listing gets its own editor inside its own try block, so an exception on
            // one listing leaves the rest of the loop running.
            foreach (DataRow drListing in DbManager.GetAllWLUnprocessedScheduledListings().Rows)
            {
                // Only the program's own (WL-) schedules; eBay's scheduled listings carry eBay's item ID.
                if (!Convert.ToString(drListing["eBayItemID"]).StartsWith("WL-") || Convert.ToDateTime(drListing["ScheduleTime"]) > DateTime.UtcNow)
                {
                    // ScheduleTime is compared with DateTime.UtcNow, matching the UTC value the
                    // automation path writes. A row whose time is still ahead is left for a later
                    // call.
                    continue;
                }
                long listingID = Convert.ToInt64(drListing["ListingID"]);
                CreateListingViewModel createListingVM = null;
                try
                {
                    createListingVM = new CreateListingViewModel(null);
                    createListingVM.Initialize(ListingModesEnum.SubmitScheduled, listingID);
                    while (createListingVM.IsInitializationCompleted == false)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    // Only a refused submit or an exception writes to the listing here. A submit
                    // that returns true leaves the listing row to whatever the editor's submit
                    // recorded.
                    if (createListingVM.StartSubmitListing() == false)
                    {
                        // The scheduling error text is the editor's message followed by one "Type:
                        // text" line for each submission message.
                        string schedulingError = createListingVM.Message.Content;
                        foreach (AbstractMessageType message in createListingVM.CreateListingSubmissionResultsViewModelObj.MessageCollection.Messages)
                        {
                            schedulingError += Environment.NewLine + message.MessageType.ToString() + ": " + message.Content;
                        }
                        DbManager.UpdateWLSchedulingErrorForListing(listingID, schedulingError);
                        // The processed stamp keeps the listing's own WL- item ID, since no eBay
                        // item ID exists for a refused submit.
                        DbManager.UpdateWLScheduleProcessedOnForListing(listingID, drListing["eBayItemID"] as string);
                    }
                }
                catch (Exception exc)
                {
                    // A listing whose build or submit throws is stamped as a refused one is, and the
                    // other due listings and the queue's entries go on.
                    DbManager.UpdateWLSchedulingErrorForListing(listingID, exc.Message);
                    DbManager.UpdateWLScheduleProcessedOnForListing(listingID, drListing["eBayItemID"] as string);
                }
                finally
                {
                    // The editor is null only when its constructor threw, and then there is
                    // nothing to close.
                    if (createListingVM != null)
                    {
                        createListingVM.CloseCommand.Execute(null);
                    }
                }
            }
        }
        #endregion LISTING AUTOMATION

        #region PRODUCTS
        /// <summary>
        /// This method impacts the products table.
        /// The target product is the one that the source product is being merged into.
        /// </summary>
        /// <param name="targetProductID"></param>
        /// <param name="sourceProductID"></param>
        public static bool MergeProduct(long targetProductID, long sourceProductID)
        {
            // Both products must exist, or false is returned before anything changes. The target
            // keeps every value it has, and only empty fields take the source's value. Empty means
            // text that is null, empty or whitespace, a number that is non-null and exactly zero,
            // or a false TrackInventory. The target is saved first, then the source is marked as
            // merged. A false from either save returns false, and a failed second save leaves the
            // target's copied fields already stored.
            DataTable dtTarget = DbManager.GetProductByID(targetProductID);
            DataTable dtSource = DbManager.GetProductByID(sourceProductID);
            if (dtTarget == null || dtTarget.Rows.Count == 0) return false;
            if (dtSource == null || dtSource.Rows.Count == 0) return false;
            DataRow drTgt = dtTarget.Rows[0];
            DataRow drSrc = dtSource.Rows[0];

            // Holds the name of the column being merged; it is reused for each field in turn.
            string fieldValue = string.Empty;

            //Merge fields
            fieldValue = "SubTitle";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "ConditionDescription";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "LotSize";
            // A DBNull LotSize on the target is left alone, and only a stored 0 is replaced.
            // Target 0 with source 3 gives 3, while target 2 stays 2. The package sizes and
            // weights below follow the same rule using decimals.
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToInt32(drTgt[fieldValue]) == 0)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "MeasurementSystem";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "PackageLength";
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToDecimal(drTgt[fieldValue]) == 0m)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "PackageWidth";
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToDecimal(drTgt[fieldValue]) == 0m)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "PackageHeight";
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToDecimal(drTgt[fieldValue]) == 0m)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "WeightMajor";
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToDecimal(drTgt[fieldValue]) == 0m)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "WeightMinor";
            if (drTgt[fieldValue] != DBNull.Value && Convert.ToDecimal(drTgt[fieldValue]) == 0m)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "UPC";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "ISBN";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "ISBN_13";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "EAN";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "Brand";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "MPN";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "eBayProductReferenceID";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "eBayProductID";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "eBayProductDetailsURL";
            if (string.IsNullOrWhiteSpace(drTgt[fieldValue] as string))
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            fieldValue = "TrackInventory";
            // A TrackInventory of true on the target stays true. A false value takes the source's
            // value, so the merged product tracks inventory when the source does.
            if (Convert.ToBoolean(drTgt[fieldValue]) == false)
            {
                drTgt[fieldValue] = drSrc[fieldValue];
            }

            if (DbManager.SaveChanges(dtTarget, TableNamesEnum.Products.ToString()) == false)
            {
                return false;
            }

            //Point the child to parent
            drSrc["MergedIntoProductID"] = drTgt["ProductID"];

            if (DbManager.SaveChanges(dtSource, TableNamesEnum.Products.ToString()) == false)
            {
                return false;
            }
            // The description is stored apart from the product row and is handled only after both
            // rows have been saved.
            MergeDescription(drTgt, drSrc);

            //Recalculate the inventory for the parent product
            CalculateInventoryForLatestVersionOfProduct(targetProductID);

            // This point is reached only when both saves worked. The recalculation above runs on
            // the target's latest revision, whose family now includes the merged source.
            return true;
        }

        /// <summary>
        /// Merge the description from one product to the parent product
        /// </summary>
        /// <param name="drTargetProduct"></param>
        /// <param name="drSourceProduct"></param>
        private static void MergeDescription(DataRow drTargetProduct, DataRow drSourceProduct)
        {
            //Merge Description
            string targetDescription = DbManager.GetProductDescription(Convert.ToInt64(drTargetProduct["ProductID"]));
            // The source description is copied only when the target has none, and an existing
            // target description is never combined with it. The save goes through a ProductDOType
            // built with false that carries only the product ID and the new text.
            if (string.IsNullOrWhiteSpace(targetDescription))
            {
                string sourceDescription = DbManager.GetProductDescription(Convert.ToInt64(drSourceProduct["ProductID"]));
                Main.DataObject.ProductDOType productToUpdate = new Main.DataObject.ProductDOType(false);
                productToUpdate.ProductID = Convert.ToInt64(drTargetProduct["ProductID"]);
                productToUpdate.Description = sourceDescription;
                DbManager.SaveProductDescription(productToUpdate);
            }
        }
        #endregion PRODUCTS

        #region TRANSACTIONS

        /// <summary>
        /// Create a Main.DataObject.TransactionDOType from a eBayAPIManager.ebaySvc.TransactionType
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        internal static Main.DataObject.TransactionDOType CreateTransactionDOFromResponse(TransactionType transaction)
        {
            // Reference-type fields are copied when they are not null, and value-type fields only
            // when their Specified flag is true, which is how the generated eBay types mark a
            // value as present. Anything absent keeps the data object's default. BuyerPaidStatus,
            // Platform and TransactionSiteID are copied without any check, and every time field is
            // converted to local time.
            Main.DataObject.TransactionDOType transactionToBeSaved = new Main.DataObject.TransactionDOType();
            if (transaction.OrderLineItemID != null) transactionToBeSaved.OrderLineItemID = transaction.OrderLineItemID;
            if (transaction.Item != null) transactionToBeSaved.ItemID = transaction.Item.ItemID;
            if (transaction.TransactionID != null) transactionToBeSaved.TransactionID = transaction.TransactionID;
            if (transaction.ContainingOrder != null) transactionToBeSaved.OrderID = transaction.ContainingOrder.OrderID;
            if (transaction.ActualHandlingCost != null) transactionToBeSaved.ActualHandlingCost = transaction.ActualHandlingCost.Value;
            if (transaction.ActualShippingCost != null) transactionToBeSaved.ActualShippingCost = transaction.ActualShippingCost.Value;
            if (transaction.AdjustmentAmount != null) transactionToBeSaved.AdjustmentAmount = transaction.AdjustmentAmount.Value;
            if (transaction.AmountPaid != null) transactionToBeSaved.AmountPaid = transaction.AmountPaid.Value;
            if (transaction.BestOfferSaleSpecified) transactionToBeSaved.BestOfferSale = transaction.BestOfferSale;
            if (transaction.BuyerGuaranteePrice != null) transactionToBeSaved.BuyerGuaranteePrice = transaction.BuyerGuaranteePrice.Value;
            transactionToBeSaved.BuyerPaidStatus = transaction.BuyerPaidStatus.ToString();
            if (transaction.ConvertedAdjustmentAmount != null) transactionToBeSaved.ConvertedAdjustmentAmount = transaction.ConvertedAdjustmentAmount.Value;
            if (transaction.ConvertedAmountPaid != null) transactionToBeSaved.ConvertedAmountPaid = transaction.ConvertedAmountPaid.Value;
            if (transaction.ConvertedTransactionPrice != null) transactionToBeSaved.ConvertedTransactionPrice = transaction.ConvertedTransactionPrice.Value;
            if (transaction.CreatedDateSpecified) transactionToBeSaved.CreatedDate = transaction.CreatedDate.ToLocalTime();
            if (transaction.DepositTypeSpecified) transactionToBeSaved.DepositType = transaction.DepositType.ToString();
            if (transaction.FeedbackLeft != null)
            {
                transactionToBeSaved.FeedbackLeft_CommentText = transaction.FeedbackLeft.CommentText;
                if (transaction.FeedbackLeft.CommentTypeSpecified) transactionToBeSaved.FeedbackLeft_CommentType = transaction.FeedbackLeft.CommentType.ToString();
            }
            if (transaction.FeedbackReceived != null)
            {
                transactionToBeSaved.FeedbackReceived_CommentText = transaction.FeedbackReceived.CommentText;
                if (transaction.FeedbackReceived.CommentTypeSpecified) transactionToBeSaved.FeedbackReceived_CommentType = transaction.FeedbackReceived.CommentType.ToString();
            }
            // FinalValueFee is copied only when it is positive, so a zero fee leaves the default
            // in place.
            if ((transaction.FinalValueFee != null) && (transaction.FinalValueFee.Value > 0)) transactionToBeSaved.FinalValueFee = transaction.FinalValueFee.Value;
            if (transaction.IntangibleItemSpecified) transactionToBeSaved.IntangibleItem = transaction.IntangibleItem;
            if (transaction.InvoiceSentTimeSpecified) transactionToBeSaved.InvoiceSentTime = transaction.InvoiceSentTime.ToLocalTime();
            if (transaction.IsMultiLegShippingSpecified) transactionToBeSaved.IsMultiLegShipping = transaction.IsMultiLegShipping;
            if (transaction.ListingCheckoutRedirectPreference != null)
            {
                transactionToBeSaved.LCRP_ProStoresStoreName = transaction.ListingCheckoutRedirectPreference.ProStoresStoreName;
                transactionToBeSaved.LCRP_SellerThirdPartyUsername = transaction.ListingCheckoutRedirectPreference.SellerThirdPartyUsername;
            }
            if (transaction.PaisaPayID != null) transactionToBeSaved.PaisaPayID = transaction.PaisaPayID;
            if (transaction.PayPalEmailAddress != null) transactionToBeSaved.PayPalEmailAddress = transaction.PayPalEmailAddress;
            transactionToBeSaved.Platform = transaction.Platform.ToString();
            if (transaction.QuantityPurchasedSpecified) transactionToBeSaved.QuantityPurchased = transaction.QuantityPurchased;
            if (transaction.RefundAmount != null) transactionToBeSaved.RefundAmount = transaction.RefundAmount.Value;
            if (transaction.SellerContactBuyerByEmailSpecified) transactionToBeSaved.SellerContactBuyerByEmail = transaction.SellerContactBuyerByEmail;
            if (transaction.SellerPaidStatusSpecified) transactionToBeSaved.SellerPaidStatus = transaction.SellerPaidStatus.ToString();
            if ((transaction.ShippingDetails != null) && (transaction.ShippingDetails.ShipmentTrackingDetails != null))
            {
                // Tracking entries are joined into one text. Each entry reads
                // "ShipmentTrackingNumber=N;|;ShippingCarrierUsed=C", and "?|?" goes between
                // entries. Two shipments give
                // "ShipmentTrackingNumber=1;|;ShippingCarrierUsed=A?|?ShipmentTrackingNumber=2;|;ShippingCarrierUsed=B".
                // An empty tracking array gives an empty string.
                StringBuilder sbTracking = new StringBuilder();
                foreach (ShipmentTrackingDetailsType tracking in transaction.ShippingDetails.ShipmentTrackingDetails)
                {
                    if (sbTracking.Length > 0) sbTracking.Append("?|?");
                    sbTracking.Append("ShipmentTrackingNumber=" + tracking.ShipmentTrackingNumber);
                    sbTracking.Append(";|;");
                    sbTracking.Append("ShippingCarrierUsed=" + tracking.ShippingCarrierUsed);
                }
                transactionToBeSaved.ShipmentTrackingDetails = sbTracking.ToString();
            }
            if (transaction.Status != null)
            {
                if (transaction.Status.BuyerSelectedShippingSpecified) transactionToBeSaved.Status_BuyerSelectedShipping = transaction.Status.BuyerSelectedShipping;
                if (transaction.Status.CheckoutStatusSpecified) transactionToBeSaved.Status_CheckoutStatus = transaction.Status.CheckoutStatus.ToString();
                if (transaction.Status.CompleteStatusSpecified) transactionToBeSaved.Status_CompleteStatus = transaction.Status.CompleteStatus.ToString();
                if (transaction.Status.eBayPaymentStatusSpecified) transactionToBeSaved.Status_eBayPaymentStatus = transaction.Status.eBayPaymentStatus.ToString();
                // Here the flag's own value is the condition, so only true is copied and false
                // leaves the default.
                if (transaction.Status.IntegratedMerchantCreditCardEnabled) transactionToBeSaved.Status_IntegratedMerchantCreditCardEnabled = transaction.Status.IntegratedMerchantCreditCardEnabled;
                if (transaction.Status.LastTimeModifiedSpecified) transactionToBeSaved.Status_LastTimeModified = transaction.Status.LastTimeModified.ToLocalTime();
                if (transaction.Status.PaymentHoldStatusSpecified) transactionToBeSaved.Status_PaymentHoldStatus = transaction.Status.PaymentHoldStatus.ToString();
                if (transaction.Status.PaymentMethodUsedSpecified) transactionToBeSaved.Status_PaymentMethodUsed = transaction.Status.PaymentMethodUsed.ToString();
            }
            if (transaction.Taxes != null) transactionToBeSaved.Taxes_TotalTaxAmount = transaction.Taxes.TotalTaxAmount.Value;
            if (transaction.TotalPrice != null) transactionToBeSaved.TotalPrice = transaction.TotalPrice.Value;
            if (transaction.TotalTransactionPrice != null) transactionToBeSaved.TotalTransactionPrice = transaction.TotalTransactionPrice.Value;
            if (transaction.TransactionPrice != null) transactionToBeSaved.TransactionPrice = transaction.TransactionPrice.Value;
            transactionToBeSaved.TransactionSiteID = transaction.TransactionSiteID;
            if (transaction.UnpaidItem != null)
            {
                if (transaction.UnpaidItem.StatusSpecified) transactionToBeSaved.UnpaidItem_Status = transaction.UnpaidItem.Status.ToString();
                if (transaction.UnpaidItem.TypeSpecified) transactionToBeSaved.UnpaidItem_Type = transaction.UnpaidItem.Type.ToString();
            }
            if (transaction.Variation != null)
            {
                if (transaction.Variation.QuantitySpecified) transactionToBeSaved.Variation_Quantity = transaction.Variation.Quantity;
                if (transaction.Variation.SKU != null) transactionToBeSaved.Variation_SKU = transaction.Variation.SKU;
                if (transaction.Variation.StartPrice != null) transactionToBeSaved.Variation_StartPrice = transaction.Variation.StartPrice.Value;
                if (transaction.Variation.UnitCost != null) transactionToBeSaved.Variation_UnitCost = transaction.Variation.UnitCost.Value;
                if (transaction.Variation.UnitsAvailableSpecified) transactionToBeSaved.Variation_UnitsAvailable = transaction.Variation.UnitsAvailable;
            }
            // The buyer's email is kept only when it is non-blank and is not the literal text
            // "Invalid Request", compared in any letter case.
            if ((transaction.Buyer != null) && !string.IsNullOrWhiteSpace(transaction.Buyer.Email) &&
                !transaction.Buyer.Email.Equals("Invalid Request", StringComparison.InvariantCultureIgnoreCase))
            {
                transactionToBeSaved.BuyerEmailAddress = transaction.Buyer.Email;
            }

            // Consignor links come from the local listing with the same eBay item ID. "as long?"
            // turns DBNull into null, and when there is no such listing both values stay unset.
            DataTable dtListingRows = DbManager.GetListingByeBayItemID(transactionToBeSaved.ItemID);
            if (dtListingRows != null && dtListingRows.Rows.Count > 0)
            {
                transactionToBeSaved.ConsignorID = dtListingRows.Rows[0]["ConsignorID"] as long?;
                transactionToBeSaved.ConsignorPolicyID = dtListingRows.Rows[0]["ConsignorPolicyID"] as long?;
            }

            return transactionToBeSaved;
        }
        #endregion TRANSACTIONS

        #region MY MESSAGES

        /// <summary>
        /// Processes messages for sellers.
        /// </summary>
        /// <param name="listOfSellerAccountsSelected">Seller accounts whose messages are retrieved. All accounts if none.</param>
        /// <param name="forceRefresh"></param>
        /// <param name="progressMessageHandler"></param>
        public static UseCaseResponseType GetMyMessages(MyObservableCollection<string> listOfSellerAccountsSelected = null, bool forceRefresh = false,
            IProgressMessageHandler progressMessageHandler = null)
        {
            // Messages are read between the last saved end date and now for each selected seller,
            // then full details are fetched in batches and stored. On the first run the start date
            // stays null, so the API call gets no lower bound. forceRefresh and
            // progressMessageHandler do not affect this method's work.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            DateTime? processedStartDate = null;
            DateTime? processedEndDate = DateTime.Now;
            // The saved date is written with DateTime.ToString and read back with DateTime.Parse,
            // both in the current culture, and it is treated as local time.
            string dateString = DbManager.GetSettingValue(Main.DataObject.SettingNameEnum.MyMessageProcessedEndDate);
            if (string.IsNullOrWhiteSpace(dateString) == false)
            {
                processedStartDate = DateTime.Parse(dateString);
            }

            DataTable dtSellerRows = DbManager.GetAllSellerAccounts();

            //Select all seller accounts by default - applies in case of system initialization
            if (listOfSellerAccountsSelected == null || listOfSellerAccountsSelected.Count == 0)
            {
                // A null or empty selection means every seller account. An empty collection passed
                // in is filled in place, so the caller's collection changes as well.
                if (listOfSellerAccountsSelected == null)
                {
                    listOfSellerAccountsSelected = new MyObservableCollection<string>();
                }
                foreach (DataRow drSeller in dtSellerRows.Rows)
                {
                    listOfSellerAccountsSelected.Add(Convert.ToString(drSeller["UserID"]));
                }
            }

            foreach (DataRow drSeller in dtSellerRows.Rows)
            {
                string thisSellerUserID = Convert.ToString(drSeller["UserID"]);
                bool proceed = false;
                // User IDs are compared case-insensitively, and an account whose ID is not in the
                // selection is skipped.
                foreach (string sellerAccount in listOfSellerAccountsSelected)
                {
                    if (sellerAccount.Equals(thisSellerUserID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        proceed = true;
                        break;
                    }
                }
                if (proceed == false) continue;

                // The Site column must hold a SiteCodeType name, because Enum.Parse throws on
                // anything else and that ends the whole run. Each seller gets its own API client
                // from its stored auth token.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Convert.ToString(drSeller["Site"]));
                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(
                    Convert.ToString(drSeller["eBayAuthToken"]),
                    thisSellerUserID);

                int pageNum = 1;
                List<string> messageIDsToProcess = new List<string>();
                MyApiResponseType apiResponse = null;
                GetMyMessagesResponseType getMyMessagesResponse = null;
                while (true)
                {
                    // pageNum++ sends the current page number and then advances it. A failed or
                    // empty response stops with nothing queued, and its error has already been
                    // merged.
                    apiResponse = apiManager.GetMyMessages(siteCode, processedStartDate, processedEndDate, pageNum++);
                    useCaseResponse.MergeResponse(apiResponse);
                    if (apiResponse.IsSuccessful() == false || apiResponse.ApiResponse == null) break;
                    getMyMessagesResponse = apiResponse.ApiResponse as GetMyMessagesResponseType;

                    foreach (MyMessagesMessageType message in getMyMessagesResponse.Messages)
                    {
                        messageIDsToProcess.Add(message.MessageID);
                    }
                    // The loop leaves after its first page in every case, so only page 1 of the
                    // message headers is collected.
                    break;
                }

                List<string> thisBatchOfMessages = new List<string>();
                // IDs are taken from the front and sent ten at a time. For 23 IDs, this loop makes
                // calls of 10 and 10, and the block after it sends the last 3.
                while (messageIDsToProcess.Count > 0)
                {
                    thisBatchOfMessages.Add(messageIDsToProcess[0]);
                    messageIDsToProcess.RemoveAt(0);
                    if (thisBatchOfMessages.Count < 10) continue;

                    apiResponse = apiManager.GetMyMessageDetails(siteCode, thisBatchOfMessages);
                    useCaseResponse.MergeResponse(apiResponse);
                    getMyMessagesResponse = apiResponse.ApiResponse as GetMyMessagesResponseType;
                    // A batch is saved only when its detail call succeeded.
                    if (apiResponse.IsSuccessful()) useCaseResponse.MergeResponse(SaveMyMessageApiResponseInDb(siteCode, getMyMessagesResponse));
                    thisBatchOfMessages.Clear();
                }
                // This sends whatever is left when the ID count was not a multiple of ten.
                if (thisBatchOfMessages.Count > 0)
                {
                    apiResponse = apiManager.GetMyMessageDetails(siteCode, thisBatchOfMessages);
                    useCaseResponse.MergeResponse(apiResponse);
                    getMyMessagesResponse = apiResponse.ApiResponse as GetMyMessagesResponseType;
                    if (apiResponse.IsSuccessful()) useCaseResponse.MergeResponse(SaveMyMessageApiResponseInDb(siteCode, getMyMessagesResponse));
                    thisBatchOfMessages.Clear();
                }
            }
            // The end date is saved only when every seller's messages were read, and becomes the
            // start of the next run's window; after a failure the same window is read again.
            if (useCaseResponse.IsSuccessful())
                DbManager.SaveSettings(Main.DataObject.SettingNameEnum.MyMessageProcessedEndDate.ToString(), processedEndDate.ToString());
            return useCaseResponse;
        }

        /// <summary>
        /// Refresh the specified messages from the server in batches
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="eBayUserID"></param>
        /// <param name="messageIDsToProcess"></param>
        /// <returns></returns>
        internal static UseCaseResponseType RefreshSpecifiedMessages(SiteCodeType siteCode, string eBayUserID, List<string> messageIDsToProcess)
        {
            // An unknown seller returns an empty response with no error and makes no API call.
            // Otherwise the ten-per-call batching is the same as in GetMyMessages. The caller's
            // list is emptied as IDs are taken from it.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();
            List<string> thisBatchOfMessages = new List<string>();
            DataTable dtSellerRows = DbManager.GetSellerAccountByUserID(eBayUserID);
            if (dtSellerRows == null || dtSellerRows.Rows.Count == 0)
            {
                return useCaseResponse;
            }
            DataRow drSeller = dtSellerRows.Rows[0];

            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(
                Convert.ToString(drSeller["eBayAuthToken"]),
                eBayUserID);

            while (messageIDsToProcess.Count > 0)
            {
                thisBatchOfMessages.Add(messageIDsToProcess[0]);
                messageIDsToProcess.RemoveAt(0);
                if (thisBatchOfMessages.Count < 10) continue;

                MyApiResponseType apiResponse = apiManager.GetMyMessageDetails(siteCode, thisBatchOfMessages);
                useCaseResponse.MergeResponse(apiResponse);
                GetMyMessagesResponseType getMyMessagesResponse = apiResponse.ApiResponse as GetMyMessagesResponseType;
                if (apiResponse.IsSuccessful()) useCaseResponse.MergeResponse(SaveMyMessageApiResponseInDb(siteCode, getMyMessagesResponse));
                thisBatchOfMessages.Clear();
            }
            if (thisBatchOfMessages.Count > 0)
            {
                MyApiResponseType apiResponse = apiManager.GetMyMessageDetails(siteCode, thisBatchOfMessages);
                useCaseResponse.MergeResponse(apiResponse);
                GetMyMessagesResponseType getMyMessagesResponse = apiResponse.ApiResponse as GetMyMessagesResponseType;
                if (apiResponse.IsSuccessful()) useCaseResponse.MergeResponse(SaveMyMessageApiResponseInDb(siteCode, getMyMessagesResponse));
                thisBatchOfMessages.Clear();
            }
            return useCaseResponse;
        }

        /// <summary>
        /// Save the Message response
        /// </summary>
        /// <param name="getMyMessagesResponse"></param>
        /// <returns></returns>
        public static MySqlResponseType SaveMyMessageApiResponseInDb(SiteCodeType siteCode, GetMyMessagesResponseType getMyMessagesResponse)
        {
            // Each message is saved on its own and every save's result is merged, so one failed
            // save does not stop the others. Times are converted to local time, and value fields
            // are set only when marked as specified. MessageText is set only when the text is
            // non-blank, and each record is stamped with the site it was read from.
            MySqlResponseType useCaseResponse = new MySqlResponseType();
            foreach (MyMessagesMessageType message in getMyMessagesResponse.Messages)
            {
                Main.DataObject.MyMessageDO messageToSave = new Main.DataObject.MyMessageDO();
                messageToSave.Content = message.Content;
                if (message.ExpirationDateSpecified) messageToSave.ExpirationDate = message.ExpirationDate.ToLocalTime();
                if (message.FlaggedSpecified) messageToSave.Flagged = message.Flagged;
                if ((message.Folder != null) && message.Folder.FolderIDSpecified) messageToSave.FolderID = message.Folder.FolderID;
                if (message.HighPrioritySpecified) messageToSave.HighPriority = message.HighPriority;
                if (message.ItemEndTimeSpecified) messageToSave.ItemEndTime = message.ItemEndTime.ToLocalTime();
                messageToSave.ItemID = message.ItemID;
                messageToSave.ItemTitle = message.ItemTitle;
                if (message.ListingStatusSpecified) messageToSave.ListingStatus = message.ListingStatus.ToString();
                messageToSave.MessageID = message.MessageID;
                if (message.ReadSpecified) messageToSave.Read = message.Read;
                if (message.ReceiveDateSpecified) messageToSave.ReceiveDate = message.ReceiveDate.ToLocalTime();
                messageToSave.RecipientUserID = message.RecipientUserID;
                if (message.RepliedSpecified) messageToSave.Replied = message.Replied;
                if ((message.ResponseDetails != null) && message.ResponseDetails.ResponseEnabledSpecified) messageToSave.ResponseEnabled = message.ResponseDetails.ResponseEnabled;
                messageToSave.Sender = message.Sender;
                messageToSave.Subject = message.Subject;
                if (!string.IsNullOrWhiteSpace(message.Text)) messageToSave.MessageText = message.Text;
                messageToSave.SiteCode = siteCode;

                MySqlResponseType saveMessageResponse;
                DbManager.SaveMyMessage(out saveMessageResponse, messageToSave);
                useCaseResponse.MergeResponse(saveMessageResponse);
            }
            return useCaseResponse;
        }
        #endregion MY MESSAGES

        #region SALES REPORT
        /// <summary>
        /// This method first creates an instance of each transactionToBeSaved record
        /// that has sold between the two dates.  Then it summarizes the results.
        /// Then it adds a new record to the observable collection that contains the
        /// totals for the two sale dates.
        /// </summary>
        /// <param name="saleStartDate">Date since when the sold items are to be recorded</param>
        /// <param name="saleEndDate">Date until when the sold items are to be recorded</param>
        /// <param name="selectedConsignor">The Consignor DataRowView for which the sales report is to be generated.  Null if all consigners</param>
        /// <returns>On success, returns the Observable collection of SaleReportItemType for this combination of inputs</returns>
        internal static MyObservableCollection<Main.DataObject.SaleReportItemDO> GetSalesReport(DateTime? saleStartDate, DateTime? saleEndDate, DataRowView selectedConsignor = null)
        {
            MyObservableCollection<Main.DataObject.SaleReportItemDO> salesMessages = new MyObservableCollection<Main.DataObject.SaleReportItemDO>();
            // The end date is moved one day later so that transactions on the end day itself are
            // included: an end date D queries up to D plus one day. A null end date is passed on
            // as null.
            DataTable dtTransactions = DbManager.GetAllTransactionsBetweenDates(saleStartDate, (saleEndDate == null) ? saleEndDate : saleEndDate.Value.AddDays(1));
            long consignorID = 0;

            // A consignor ID above zero keeps only transactions with that same ConsignorID and
            // drops those with none. Without a selected consignor, or with ID 0, every transaction
            // is reported.
            if (selectedConsignor != null) consignorID = Convert.ToInt64(selectedConsignor["ConsignorID"]);

            foreach (DataRow drTransaction in dtTransactions.Rows)
            {
                if (consignorID > 0)
                {
                    if (drTransaction["ConsignorID"] == DBNull.Value) continue;
                    else if (Convert.ToInt64(drTransaction["ConsignorID"]) != consignorID) continue;
                }
                salesMessages.Add(DbManager.GetSalesReport(drTransaction));
            }

            // The totals row sums fourteen numeric columns over the rows added above and goes
            // last. It is marked by its OrderID text and the current local time. With no
            // transactions, the list holds only this row.
            Main.DataObject.SaleReportItemDO tempItem = new Main.DataObject.SaleReportItemDO();
            foreach(Main.DataObject.SaleReportItemDO item in salesMessages)
            {
                tempItem.Quantity += item.Quantity;
                tempItem.TotalTransactionPrice += item.TotalTransactionPrice;
                tempItem.ShippingServiceCost += item.ShippingServiceCost;
                tempItem.AdjustmentAmount += item.AdjustmentAmount;
                tempItem.OrderSubTotal += item.OrderSubTotal;
                tempItem.FinalValueFee += item.FinalValueFee;
                tempItem.PaypalFeesForThisTransaction += item.PaypalFeesForThisTransaction;
                tempItem.HandlingCostToSeller += item.HandlingCostToSeller;
                tempItem.RefundAmount += item.RefundAmount;
                tempItem.ShippingCostToSeller += item.ShippingCostToSeller;
                tempItem.Taxes_TotalTaxAmount += item.Taxes_TotalTaxAmount;
                tempItem.TotaleBayFeesAllocatedToThisSale += item.TotaleBayFeesAllocatedToThisSale;
                tempItem.ConsignorCommission += item.ConsignorCommission;
                tempItem.AmountPayableToConsignor += item.AmountPayableToConsignor;
            }
            tempItem.SaleDate = DateTime.Now;
            tempItem.OrderID = "T O T A L S . . .";
            salesMessages.Add(tempItem);
            return salesMessages;
        }
        #endregion SALES REPORT

        #region LOCATIONS
        /// <summary>
        /// Create all the required storage locations from the existing listings
        /// </summary>
        internal static void CreateStorageLocationsFromExistingListings()
        {
            // Each distinct Country, PostalCode and Location combination found in listings becomes
            // a saved storage location. Its name joins the three parts, and an absent part becomes
            // empty text. Country "US", no PostalCode and Location "Shelf 3" give "Country:US,
            // PostalCode: , Location: Shelf 3". Listings are pointed at the location only when the
            // save gave it a positive LocationID.
            DataTable dtStorageLocations = DbManager.GetAllUniqueStorageLocations();
            foreach (DataRow drUniqueLocation in dtStorageLocations.Rows)
            {
                Main.DataObject.StorageLocationDO newLocation = new Main.DataObject.StorageLocationDO();
                newLocation.Country = drUniqueLocation["Country"] as string;
                newLocation.PostalCode = drUniqueLocation["PostalCode"] as string;
                newLocation.Location = drUniqueLocation["Location"] as string;
                newLocation.LocationName = "Country:" + newLocation.Country +
                    ", PostalCode: " + (newLocation.PostalCode != null ? newLocation.PostalCode : "") +
                    ", Location: " + (newLocation.Location != null ? newLocation.Location : string.Empty);
                DbManager.SaveStorageLocation(newLocation);
                if (newLocation.LocationID > 0)
                {
                    DbManager.UpdateListingsLocationID(newLocation);
                }
            }
        }
        #endregion LOCATIONS

        #region MY DISPUTES
        /// <summary>
        /// Refresh the User Disputes Summary
        /// </summary>
        /// <param name="listOfSellerAccountsSelected"></param>
        /// <param name="forceRefresh"></param>
        /// <param name="progressMessageHandler"></param>
        /// <returns></returns>
        internal static UseCaseResponseType RefreshDisputesSummary(MyObservableCollection<string> listOfSellerAccountsSelected = null, 
            bool forceRefresh = false, 
            IProgressMessageHandler progressMessageHandler = null)
        {
            // For each selected seller, one summary call with no dates, true and page 1 is made,
            // and its counts are saved for that seller. The detailed dispute refresh then runs
            // over the same selection. A failed or empty summary call returns at once with its
            // error, so later sellers and the detailed refresh do not run.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            DataTable dtSellerRows = DbManager.GetAllSellerAccounts();

            //Select all seller accounts by default - applies in case of system initialization
            if (listOfSellerAccountsSelected == null || listOfSellerAccountsSelected.Count == 0)
            {
                // The same all-accounts default as in GetMyMessages applies. The filled collection
                // is passed on later, so both steps cover the same accounts.
                if (listOfSellerAccountsSelected == null)
                {
                    listOfSellerAccountsSelected = new MyObservableCollection<string>();
                }
                foreach (DataRow drSeller in dtSellerRows.Rows)
                {
                    listOfSellerAccountsSelected.Add(Convert.ToString(drSeller["UserID"]));
                }
            }

            foreach (DataRow drSeller in dtSellerRows.Rows)
            {
                string thisSellerUserID = Convert.ToString(drSeller["UserID"]);
                bool proceed = false;
                foreach (string sellerAccount in listOfSellerAccountsSelected)
                {
                    if (sellerAccount.Equals(thisSellerUserID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        proceed = true;
                        break;
                    }
                }
                if (proceed == false) continue;

                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Convert.ToString(drSeller["Site"]));
                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(
                    Convert.ToString(drSeller["eBayAuthToken"]),
                    thisSellerUserID);

                MyApiResponseType apiResponse = apiManager.GetUserDisputes(siteCode, null, null, true, 1);
                useCaseResponse.MergeResponse(apiResponse);
                if (apiResponse.IsSuccessful() == false || apiResponse.ApiResponse == null) return useCaseResponse;
                GetUserDisputesResponseType getUserDisputesResponse = apiResponse.ApiResponse as GetUserDisputesResponseType;
                SaveGetUserDisputesSummaryInDb(siteCode, thisSellerUserID, getUserDisputesResponse); 
            }

            // Details are fetched only after every selected seller's summary call succeeded, and
            // their result is merged into the same response.
            useCaseResponse.MergeResponse(RefreshUserDisputes(listOfSellerAccountsSelected, forceRefresh, progressMessageHandler));

            return useCaseResponse;
        }
        #endregion MY DISPUTES

        #region MY DISPUTES
        /// <summary>
        /// Refresh User Disputes
        /// </summary>
        /// <param name="listOfSellerAccountsSelected"></param>
        /// <param name="forceRefresh"></param>
        /// <param name="progressMessageHandler"></param>
        /// <returns></returns>
        internal static UseCaseResponseType RefreshUserDisputes(MyObservableCollection<string> listOfSellerAccountsSelected = null, 
            bool forceRefresh = false, 
            IProgressMessageHandler progressMessageHandler = null)
        {
            // The window runs from the saved end date to now, and the start is null on the first
            // run. The end date is stored as UTC text and converted to local time for the calls.
            // The new end date is saved only when every call succeeded, so after any failure the
            // same window is read again.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            //Read the most recent end creation time
            Nullable<DateTime> processedStartDate = null;
            DateTime processedEndDate = DateTime.Now;
            string dateString = DbManager.GetSettingValue(Main.DataObject.SettingNameEnum.GetUserDisputesProcessedEndDate);
            if (string.IsNullOrWhiteSpace(dateString) == false)
            {
                // DateTime.Parse yields an unspecified kind, which ToLocalTime treats as UTC.
                processedStartDate = DateTime.Parse(dateString).ToLocalTime(); //Convert from server time (UTC) to local time
            }

            DataTable dtSellerRows = DbManager.GetAllSellerAccounts();

            //Select all seller accounts by default - applies in case of system initialization
            if (listOfSellerAccountsSelected == null || listOfSellerAccountsSelected.Count == 0)
            {
                if (listOfSellerAccountsSelected == null)
                {
                    listOfSellerAccountsSelected = new MyObservableCollection<string>();
                }
                foreach (DataRow drSeller in dtSellerRows.Rows)
                {
                    listOfSellerAccountsSelected.Add(Convert.ToString(drSeller["UserID"]));
                }
            }

            foreach (DataRow drSeller in dtSellerRows.Rows)
            {
                string thisSellerUserID = Convert.ToString(drSeller["UserID"]);
                bool proceed = false;
                foreach (string sellerAccount in listOfSellerAccountsSelected)
                {
                    if (sellerAccount.Equals(thisSellerUserID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        proceed = true;
                        break;
                    }
                }
                if (proceed == false) continue;

                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Convert.ToString(drSeller["Site"]));
                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(
                    Convert.ToString(drSeller["eBayAuthToken"]),
                    thisSellerUserID);

                int pageNum = 1;
                while (true)
                {
                    // Pages are requested from 1 upward, and each page's disputes are saved before
                    // the next request.
                    MyApiResponseType apiResponse = apiManager.GetUserDisputes(siteCode, 
                        processedStartDate, (Nullable<DateTime>)processedEndDate, false, pageNum++);
                    useCaseResponse.MergeResponse(apiResponse);
                    if (apiResponse.IsSuccessful() == false || apiResponse.ApiResponse == null) break;
                    GetUserDisputesResponseType getUserDisputesResponse = apiResponse.ApiResponse as GetUserDisputesResponseType;
                    SaveGetUserDisputesInDb(siteCode, thisSellerUserID, getUserDisputesResponse);
                    // pageNum has already moved past the page just saved, so with 3 pages the loop
                    // stops after page 3 because 3 < 4. When the total is not specified, requests
                    // go on until one fails or returns no response.
                    if (getUserDisputesResponse.PaginationResult.TotalNumberOfPagesSpecified && 
                        getUserDisputesResponse.PaginationResult.TotalNumberOfPages < pageNum)
                    {
                        break;
                    }
                }
            }
            if (useCaseResponse.IsSuccessful())
            {
                DbManager.SaveSettings(Main.DataObject.SettingNameEnum.GetUserDisputesProcessedEndDate.ToString(), processedEndDate.ToUniversalTime().ToString());
            }
            return useCaseResponse;
        }

        /// <summary>
        /// Save the GetUserDisputesResponse API response in Database
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="getUserDisputesResponse"></param>
        private static void SaveGetUserDisputesInDb(SiteCodeType siteCode,
            string userId,
            GetUserDisputesResponseType getUserDisputesResponse)
        {
            // A response with no disputes saves nothing.
            if (getUserDisputesResponse.DisputeArray == null || getUserDisputesResponse.DisputeArray.Length == 0)
            {
                return;
            }
            foreach (DisputeType dispute in getUserDisputesResponse.DisputeArray)
            {
                SaveGetUserDisputesInDb(siteCode, userId, dispute);
            }
        }

        /// <summary>
        /// Save a single dispute in Database
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="dispute"></param>
        private static void SaveGetUserDisputesInDb(SiteCodeType siteCode,
            string userId,
            DisputeType dispute)
        {
            //Get a dispute object corresponding to this id
            DataTable dtDisputes = DbManager.GetDisputeByID(siteCode, dispute.DisputeID);
            // Disputes are matched by site and dispute ID. An existing first row is updated;
            // otherwise a new row is made from the same table, so GetDisputeByID must return a
            // table even when it finds nothing. Every mapped column is rewritten from the API on
            // each call.
            DataRow drDispute = null;
            bool shouldAdd = false;
            if (dtDisputes != null && dtDisputes.Rows.Count > 0)
            {
                drDispute = dtDisputes.Rows[0];
            }
            else
            {
                drDispute = dtDisputes.NewRow();
                shouldAdd = true;
            }
            
            //Update the dispute fields
            drDispute["SiteID"] = siteCode.ToString();
            drDispute["DisputeID"] = dispute.DisputeID;
            drDispute["eBayUserID"] = userId;

            if (dispute.DisputeRecordTypeSpecified) drDispute["DisputeRecordType"] = dispute.DisputeRecordType.ToString();
            if (dispute.DisputeStateSpecified) drDispute["DisputeState"] = dispute.DisputeState.ToString();
            if (dispute.DisputeStatusSpecified) drDispute["DisputeStatus"] = dispute.DisputeStatus.ToString();
            if (dispute.OtherPartyRoleSpecified) drDispute["OtherPartyRole"] = dispute.OtherPartyRole.ToString();
            drDispute["OtherPartyName"] = dispute.OtherPartyName;
            drDispute["OrderLineItemID"] = dispute.OrderLineItemID;
            if (dispute.Item != null) drDispute["ItemID"] = dispute.Item.ItemID;
            drDispute["TransactionID"] = dispute.TransactionID;
            if (dispute.DisputeReasonSpecified) drDispute["DisputeReason"] = dispute.DisputeReason.ToString();
            if (dispute.DisputeExplanationSpecified) drDispute["DisputeExplanation"] = dispute.DisputeExplanation.ToString();
            if (dispute.DisputeCreditEligibilitySpecified) drDispute["DisputeCreditEligibility"] = dispute.DisputeCreditEligibility.ToString();
            // Created and modified times are stored as text produced by DateTime.ToString.
            if (dispute.DisputeCreatedTimeSpecified) drDispute["DisputeCreatedTime"] = dispute.DisputeCreatedTime.ToString();
            if (dispute.DisputeModifiedTimeSpecified) drDispute["DisputeModifiedTime"] = dispute.DisputeModifiedTime.ToString();

            // Resolutions are flattened into one text: each present field is written as
            // "Name=value||", and each resolution is closed by "?|?". One resolution with reason R
            // and time T gives "DisputeResolutionReason=R||ResolutionTime=T||?|?". The text is
            // rebuilt on each call, so an update replaces the old value, and no resolutions give
            // an empty string.
            StringBuilder sbDisputeResolution = new StringBuilder();
            if (dispute.DisputeResolution != null)
            {
                foreach (DisputeResolutionType disputeResolution in dispute.DisputeResolution)
                {
                    if (disputeResolution.DisputeResolutionReasonSpecified) 
                        sbDisputeResolution.Append("DisputeResolutionReason=" + disputeResolution.DisputeResolutionReason + "||");
                    if (disputeResolution.DisputeResolutionRecordTypeSpecified) 
                        sbDisputeResolution.Append("DisputeResolutionRecordType=" + disputeResolution.DisputeResolutionRecordType + "||");
                    if (disputeResolution.ResolutionTimeSpecified) 
                        sbDisputeResolution.Append("ResolutionTime=" + disputeResolution.ResolutionTime + "||");
                    sbDisputeResolution.Append("?|?");
                }
            }
            drDispute["DisputeResolutionTypes"] = sbDisputeResolution.ToString();

            if (shouldAdd == true)
            {
                dtDisputes.Rows.Add(drDispute);
            }

            // The dispute row is saved before its messages, and each message is then saved on its
            // own.
            DbManager.SaveChanges(dtDisputes, TableNamesEnum.Disputes.ToString());

            //Now deal with dispute messages
            if (dispute.DisputeMessage != null)
            {
                foreach (DisputeMessageType disputeMessage in dispute.DisputeMessage)
                {
                    SaveGetUserDisputeMessageInDb(siteCode, dispute.DisputeID, disputeMessage);
                }
            }
        }

        /// <summary>
        /// Each message is matched by site, dispute ID and message ID, then updated or added and
        /// saved in the same way as the dispute itself.
        /// </summary>
        private static void SaveGetUserDisputeMessageInDb(SiteCodeType siteCode,
            string disputeID,
            DisputeMessageType disputeMessage)
        {
            //Get a dispute message object corresponding to this id
            DataTable dtDisputeMessages = DbManager.GetDisputeMessageByID(siteCode, disputeID, disputeMessage.MessageID);
            DataRow drDisputeMessage = null;
            bool shouldAdd = false;
            if (dtDisputeMessages != null && dtDisputeMessages.Rows.Count > 0)
            {
                drDisputeMessage = dtDisputeMessages.Rows[0];
            }
            else
            {
                drDisputeMessage = dtDisputeMessages.NewRow();
                shouldAdd = true;
            }

            //Update the dispute message fields
            drDisputeMessage["SiteID"] = siteCode.ToString();
            drDisputeMessage["DisputeID"] = disputeID;
            drDisputeMessage["MessageID"] = disputeMessage.MessageID;
            if(disputeMessage.MessageSourceSpecified) drDisputeMessage["MessageSource"] = disputeMessage.MessageSource.ToString();
            if (disputeMessage.MessageCreationTimeSpecified) drDisputeMessage["MessageCreationTime"] = disputeMessage.MessageCreationTime.ToString();
            drDisputeMessage["MessageText"] = disputeMessage.MessageText.ToString();

            if (shouldAdd == true)
            {
                dtDisputeMessages.Rows.Add(drDisputeMessage);
            }
            DbManager.SaveChanges(dtDisputeMessages, TableNamesEnum.DisputeMessages.ToString());
        }

        /// <summary>
        /// One summary row is kept per site and seller, and a new row starts with every count at
        /// zero. Each filter count in the response that has TotalAvailable specified overwrites its
        /// own column. Counts the response leaves out keep their stored values, and filter types
        /// not listed here are ignored.
        /// </summary>
        private static void SaveGetUserDisputesSummaryInDb(SiteCodeType siteCode,
            string userId,
            GetUserDisputesResponseType getUserDisputesResponse)
        {
            DataTable dtDisputeSummary = DbManager.GetDisputeSummary(siteCode, userId);
            DataRow drDisputeSummaryToUpdate = null;
            bool shouldAdd = false;
            if (dtDisputeSummary != null && dtDisputeSummary.Rows.Count > 0)
            {
                drDisputeSummaryToUpdate = dtDisputeSummary.Rows[0];
            }
            else
            {
                drDisputeSummaryToUpdate = dtDisputeSummary.NewRow();
                drDisputeSummaryToUpdate["AllInvolvedDisputesCount"] = 0;
                drDisputeSummaryToUpdate["DisputesAwaitingMyResponseCount"] = 0;
                drDisputeSummaryToUpdate["DisputesAwaitingOtherPartyResponseCount"] = 0;
                drDisputeSummaryToUpdate["AllInvolvedClosedDisputesCount"] = 0;
                drDisputeSummaryToUpdate["EligibleForCreditCount"] = 0;
                drDisputeSummaryToUpdate["UnpaidItemDisputesCount"] = 0;
                drDisputeSummaryToUpdate["ItemNotReceivedDisputesCount"] = 0;
                shouldAdd = true;
            }

            drDisputeSummaryToUpdate["SiteID"] = siteCode.ToString();
            drDisputeSummaryToUpdate["eBayUserID"] = userId;
            
            int AllInvolvedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["AllInvolvedDisputesCount"]);
            int DisputesAwaitingMyResponseCount = Convert.ToInt32(drDisputeSummaryToUpdate["DisputesAwaitingMyResponseCount"]);
            int DisputesAwaitingOtherPartyResponseCount = Convert.ToInt32(drDisputeSummaryToUpdate["DisputesAwaitingOtherPartyResponseCount"]);
            int AllInvolvedClosedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["AllInvolvedClosedDisputesCount"]);
            int EligibleForCreditCount = Convert.ToInt32(drDisputeSummaryToUpdate["EligibleForCreditCount"]);
            int UnpaidItemDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["UnpaidItemDisputesCount"]);
            int ItemNotReceivedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["ItemNotReceivedDisputesCount"]);
            
            foreach (DisputeFilterCountType disputeFilterCount in getUserDisputesResponse.DisputeFilterCount)
            {
                if (disputeFilterCount.TotalAvailableSpecified == false) continue;
                if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.AllInvolvedDisputes)
                {
                    drDisputeSummaryToUpdate["AllInvolvedDisputesCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.DisputesAwaitingMyResponse)
                {
                    drDisputeSummaryToUpdate["DisputesAwaitingMyResponseCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.DisputesAwaitingOtherPartyResponse)
                {
                    drDisputeSummaryToUpdate["DisputesAwaitingOtherPartyResponseCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.AllInvolvedClosedDisputes)
                {
                    drDisputeSummaryToUpdate["AllInvolvedClosedDisputesCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.EligibleForCredit)
                {
                    drDisputeSummaryToUpdate["EligibleForCreditCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.UnpaidItemDisputes)
                {
                    drDisputeSummaryToUpdate["UnpaidItemDisputesCount"] = disputeFilterCount.TotalAvailable;
                }
                else if (disputeFilterCount.DisputeFilterType == DisputeFilterTypeCodeType.ItemNotReceivedDisputes)
                {
                    drDisputeSummaryToUpdate["ItemNotReceivedDisputesCount"] = disputeFilterCount.TotalAvailable;
                }
            }
            if(shouldAdd == true)
            {
                dtDisputeSummary.Rows.Add(drDisputeSummaryToUpdate);
            }
            DbManager.SaveChanges(dtDisputeSummary, TableNamesEnum.DisputeSummary.ToString());

            AllInvolvedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["AllInvolvedDisputesCount"]);
            DisputesAwaitingMyResponseCount = Convert.ToInt32(drDisputeSummaryToUpdate["DisputesAwaitingMyResponseCount"]);
            DisputesAwaitingOtherPartyResponseCount = Convert.ToInt32(drDisputeSummaryToUpdate["DisputesAwaitingOtherPartyResponseCount"]);
            AllInvolvedClosedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["AllInvolvedClosedDisputesCount"]);
            EligibleForCreditCount = Convert.ToInt32(drDisputeSummaryToUpdate["EligibleForCreditCount"]);
            UnpaidItemDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["UnpaidItemDisputesCount"]);
            ItemNotReceivedDisputesCount = Convert.ToInt32(drDisputeSummaryToUpdate["ItemNotReceivedDisputesCount"]);
        }

        #endregion MY DISPUTES
        
        #region ORDERS
        /// <summary>
        /// Refresh orders from the server
        /// </summary>
        /// <returns></returns>
        internal static UseCaseResponseType RefreshOrders(HashSet<string> listOfOrderIDs, IProgressMessageHandler messageHandler = null)
        {
            // Each order is refreshed separately and its result merged, so one failure does not
            // stop the rest. Progress shows "k/n", where n is the size of the set. The final
            // message is the first error when any refresh failed.
            if (messageHandler != null)
            {
                messageHandler.ShowProgressMessage(new InfoMessageType("Refreshing Orders. Please standby..."));
            }
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            int counter = 0;
            foreach (string orderID in listOfOrderIDs)
            {
                counter = counter + 1;
                if (messageHandler != null)
                {
                    messageHandler.ShowProgressMessage(new InfoMessageType(string.Format("Refreshing Order {0}/{1}. Please standby...", 
                        counter, listOfOrderIDs.Count)));
                }
                UseCaseResponseType refreshOrderResponse = BLManager.RefreshOrder(orderID);
                useCaseResponse.MergeResponse(refreshOrderResponse);
            }
            if (messageHandler != null)
            {
                if (useCaseResponse.IsSuccessful())
                {
                    messageHandler.ShowProgressMessage(new InfoMessageType("Orders successfully refreshed"));
                }
                else
                {
                    messageHandler.ShowProgressMessage(new ErrorMessageType(useCaseResponse.GetFirstErrorMessage));
                }
            }
            return useCaseResponse;
        }

        internal static UseCaseResponseType RefreshOrder(string orderID)
        {
            // The order is looked up locally first, and an unknown ID gives an error without any
            // API call.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();
            DataTable dtOrder = DbManager.GetOrderByID(orderID);
            if (dtOrder == null || dtOrder.Rows.Count == 0)
            {
                useCaseResponse.AddErrorMessage("No such order: " + orderID);
                return useCaseResponse;
            }
            return RefreshOrder(dtOrder.Rows[0]);
        }

        internal static UseCaseResponseType RefreshOrder(DataRow drOrder)
        {
            // SiteID must hold a SiteCodeType name. The seller is found among all accounts by the
            // order's SellerUserID, and that seller's token drives a GetOrders call for this
            // single order ID.
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drOrder["SiteID"] as string);
            string sellerUserID = drOrder["SellerUserID"] as string;

            DataTable dtSeller = DbManager.GetAllSellerAccounts();
            DataRow drSeller = DbManager.GetSellerAccountDataRow(dtSeller, sellerUserID);
            if (drSeller == null)
            {
                useCaseResponse.AddErrorMessage("Seller UserID: " + sellerUserID + " is not in database.");
                return useCaseResponse; //Not supposed to happen as orders refresh is supposed to execute after seller accounts refresh
            }
            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(drSeller["eBayAuthToken"] as string, sellerUserID);

            string[] orderIdArray = new string[]{drOrder["OrderID"] as string};
            MyApiResponseType apiResponse = apiManager.GetOrders(siteCode, orderIdArray, null, null, true, false);
            useCaseResponse.MergeResponse(apiResponse);

            MySqlResponseType savingOrdersInDbResponse;
            // The order array from the response is saved, then inventory is recalculated for each
            // product sold in the order.
            DbManager.SaveOrders(out savingOrdersInDbResponse, 
                (apiResponse.ApiResponse as GetOrdersResponseType).OrderArray,
                siteCode, sellerUserID);
            useCaseResponse.MergeResponse(savingOrdersInDbResponse);

            UpdateInventoryForOrder(drOrder["OrderID"] as string);

            return useCaseResponse;
        }
        #endregion ORDERS

        #region INVENTORY MANAGEMENT
        /// <summary>
        /// Resets the Qty Inward etc. based on current transactions
        /// </summary>
        internal static void UpdateInventoryCountsForProductsWithScheduledQty(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Only products whose stored TotalQtyScheduled is above zero are recalculated. The
            // caller's connection and transaction are used when given, and opening quantities are
            // not raised.
            DataTable dtProducts = BLManager.DbManager.GetAllProducts();
            foreach (DataRow drProduct in dtProducts.Rows)
            {
                if (Convert.ToDecimal(drProduct["TotalQtyScheduled"]) > 0)
                {
                    BLManager.CalculateInventoryForLatestVersionOfProduct((drProduct["ProductID"] as Int64?).Value, false, dbConnection, dbTransaction);
                }
            }
        }

        /// <summary>
        /// Update inventory info for all the products involved in this order
        /// </summary>
        /// <param name="orderID"></param>
        internal static void UpdateInventoryForOrder(string orderID)
        {
            // Each transaction of the order leads to the local listing with its eBay item ID,
            // whose product is then recalculated. Transactions with no local listing are skipped,
            // and a product sold on several lines is recalculated once per line.
            DataTable dtTransactions = BLManager.DbManager.GetAllTransactionsForOrder(orderID);
            if (dtTransactions == null || dtTransactions.Rows.Count == 0) return;
            foreach (DataRow drTransaction in dtTransactions.Rows)
            {
                string itemID = drTransaction["ItemID"] as string;
                DataTable dtListing = BLManager.DbManager.GetListingByeBayItemID(itemID);
                if (dtListing == null || dtListing.Rows.Count == 0) continue;
                Int64 productID = Convert.ToInt64(dtListing.Rows[0]["ProductID"]);
                BLManager.CalculateInventoryForLatestVersionOfProduct(productID);
            }
        }

        internal static void UpdateInventoryForAllProducts(bool fixNegativeATL= false)
        {
            //First delete all data from the inventory table
            string sqlCommand = "TRUNCATE TABLE " + TableNamesEnum.Inventory;
            // The inventory table is emptied first and then rebuilt product by product. Each call
            // covers a product's whole revision and merge family, so members of one family repeat
            // the same family calculation. Each time, only the family's latest revision keeps an
            // inventory row.
            DbManager.ExecuteSQL(sqlCommand, null, null, null, true);

            DataTable dtProducts = BLManager.DbManager.GetAllProducts();
            foreach (DataRow drProduct in dtProducts.Rows)
            {
                Int64 ProductID = (drProduct["ProductID"] as Int64?).Value;
                BLManager.CalculateInventoryForLatestVersionOfProduct(ProductID,fixNegativeATL);
            }
        }

        internal static void CalculateInventoryForLatestVersionOfProduct(long originalProductID, bool fixNegativeATL=false,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The given product is first replaced by its latest revision, and the family is
            // gathered outward from it. The for loop reads Rows.Count on every pass, so rows
            // merged in during the loop are visited in turn. That pulls in products revised into
            // or merged into each member, and the product each member was revised from.
            originalProductID = DbManager.GetLatestRevisionOfProduct(originalProductID);
            DataTable dtProducts = BLManager.DbManager.GetProductByID(originalProductID);
            for (int row = 0; row < dtProducts.Rows.Count; row++)
            {
                DataRow drProduct = dtProducts.Rows[row];
                Int64 productID = (drProduct["ProductID"] as Int64?).Value;

                //Add the child products that were revised
                DataTable dtReviseChildProducts = BLManager.DbManager.GetAllProductsRevisedIntToThisProduct(productID, dbConnection, dbTransaction);
                dtProducts.Merge(dtReviseChildProducts);

                //Add the child products that were merged
                DataTable dtMergedChildProducts = BLManager.DbManager.GetAllProductsMergedIntToThisProduct(productID, dbConnection, dbTransaction);
                dtProducts.Merge(dtMergedChildProducts);

                //Get the parent from which this product was revised
                Int64? revisedFromProductID = drProduct["RevisedFromProductID"] as Int64?; 
                // Only a positive RevisedFromProductID pulls in a parent; null or 0 means the
                // product was not revised from another.
                if ((revisedFromProductID.GetValueOrDefault() > 0) &&(revisedFromProductID != null))
                {
                    DataTable dtRevisedFromProduct = BLManager.DbManager.GetProductByID(revisedFromProductID.Value);
                    dtProducts.Merge(dtRevisedFromProduct);
                }
            }
            Main.DataObject.InventoryDO inventoryDO = new Main.DataObject.InventoryDO(originalProductID);
            // The set makes each ProductID count once, even when it appears in more than one row
            // of the family table.
            HashSet<Int64> processedProducts = new HashSet<long>();
            DataRow drOrigProduct = null;

                foreach (DataRow drProduct in dtProducts.Rows)
                {
                    Int64 productID = (drProduct["ProductID"] as Int64?).Value;
                    if(processedProducts.Contains(productID)) continue;
                    processedProducts.Add(productID);
                    // Each member's own counts are refreshed into its row before they are added to
                    // the family totals.
                    CalculateInventoryForProduct(drProduct, dbConnection, dbTransaction);
                    // The opening quantity comes only from the latest revision, while listing
                    // counts and every movement quantity are summed over the whole family. If P2
                    // was revised from P1, P1 sold 3 and P2 sold 2, the inventory saved for P2
                    // shows 5 sold.
                    if (productID == originalProductID)
                    {
                        inventoryDO.QtyOpening = Convert.ToInt32(drProduct["OpeningQty"]);
                        drOrigProduct = drProduct;
                    }
                    inventoryDO.NumListings += Convert.ToInt32(drProduct["NumListings"]);
                    inventoryDO.QtyInwards += Convert.ToInt32(drProduct["TotalQtyInwards"]);
                    inventoryDO.QtyScheduled += Convert.ToInt32(drProduct["TotalQtyScheduled"]);
                    inventoryDO.QtyActive += Convert.ToInt32(drProduct["TotalQtyActive"]);
                    inventoryDO.QtySold += Convert.ToInt32(drProduct["TotalQtySold"]);
                    inventoryDO.QtySoldAndShipped += Convert.ToInt32(drProduct["TotalQtySoldAndShipped"]);
                    inventoryDO.QtyShippedReturned += Convert.ToInt32(drProduct["TotalQtyShippedReturned"]);
                }

            // When fixNegativeATL is true and the family's available-to-list is negative, the
            // latest revision's opening quantity is raised by the shortfall. Opening 10 with
            // available-to-list -4 becomes 14. That row's stock and available-to-list are then
            // recomputed from its own totals.
            if (fixNegativeATL == true)
            {
                if (inventoryDO.QtyAvailableToList < 0)
                {
                    //This will increase the opening quantity of the product and make the available state consistent with the remaining stats
                    inventoryDO.QtyOpening = inventoryDO.QtyOpening + (-inventoryDO.QtyAvailableToList);
                    drOrigProduct["OpeningQty"] = inventoryDO.QtyOpening;

                    int TotalQtyInwards = Convert.ToInt32(drOrigProduct["TotalQtyInwards"]);
                    int TotalQtyShippedReturned = Convert.ToInt32(drOrigProduct["TotalQtyShippedReturned"]);
                    int TotalQtySoldAndShipped = Convert.ToInt32(drOrigProduct["TotalQtySoldAndShipped"]);

                    // Example: opening 14, inwards 0, returned 0 and 6 sold and shipped give 8 in
                    // stock. With 2 scheduled, 5 active and 1 to ship, available-to-list is 8 - 8
                    // = 0.
                    int TotalQtyInStock = inventoryDO.QtyOpening + TotalQtyInwards + TotalQtyShippedReturned - TotalQtySoldAndShipped;
                    drOrigProduct["TotalQtyInStock"] = TotalQtyInStock;

                    int TotalQtyScheduled = Convert.ToInt32(drOrigProduct["TotalQtyScheduled"]);
                    int TotalQtyActive = Convert.ToInt32(drOrigProduct["TotalQtyActive"]);
                    int TotalQtyToShip = Convert.ToInt32(drOrigProduct["TotalQtyToShip"]);
                    drOrigProduct["TotalQtyAvailableToList"] = TotalQtyInStock - (TotalQtyScheduled + TotalQtyActive + TotalQtyToShip);
                }
            }

            // Every family row's refreshed counts are saved first, then one inventory record
            // holding the family totals under the latest revision.
            DbManager.SaveChanges(dtProducts, TableNamesEnum.Products.ToString(), dbConnection, dbTransaction);
            DbManager.SaveInventory(inventoryDO, dbConnection, dbTransaction);

            //Delete the inventory for the other products
            foreach (Int64 productID in processedProducts)
            {
                // The other members' inventory rows are removed, so only the latest revision
                // carries the family's inventory.
                if (productID == originalProductID) continue;
                DbManager.DeleteInventoryForProduct(productID, dbConnection, dbTransaction);
            }
        }

        private static void  CalculateInventoryForProduct(DataRow drProduct, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // One product's own counts are recomputed from listings, purchases and transactions
            // and written into the row in memory only; the caller saves the table. The returned
            // quantity is always zero here. Stock, to-ship and available-to-list are read from
            // InventoryDO after its counts are set.
            Int64 productID = Convert.ToInt64(drProduct["ProductID"]);
            Main.DataObject.InventoryDO inventoryDO = new Main.DataObject.InventoryDO(productID);

            inventoryDO.QtyOpening = Convert.ToInt32(drProduct["OpeningQty"]);
            inventoryDO.NumListings = DbManager.GetCntOfListingsUsingProduct(productID, dbConnection, dbTransaction);
            inventoryDO.QtyInwards = DbManager.GetAllQtyPurchased(productID, dbConnection, dbTransaction);
            inventoryDO.QtyScheduled = DbManager.GetQtyScheduled(productID, dbConnection, dbTransaction);
            inventoryDO.QtyActive = DbManager.GetQtyActive(productID, dbConnection, dbTransaction);
            inventoryDO.QtySold = DbManager.GetQtySold(productID, dbConnection, dbTransaction);
            inventoryDO.QtySoldAndShipped = DbManager.GetQtySoldAndShipped(productID, dbConnection, dbTransaction);
            inventoryDO.QtyShippedReturned = 0;

            drProduct["NumListings"] = inventoryDO.NumListings;
            drProduct["TotalQtyInwards"] = inventoryDO.QtyInwards;
            drProduct["TotalQtyScheduled"] = inventoryDO.QtyScheduled;
            drProduct["TotalQtyActive"] = inventoryDO.QtyActive;
            drProduct["TotalQtySold"] = inventoryDO.QtySold;
            drProduct["TotalQtySoldAndShipped"] = inventoryDO.QtySoldAndShipped;
            drProduct["TotalQtyShippedReturned"] = inventoryDO.QtyShippedReturned;
            drProduct["TotalQtyInStock"] = inventoryDO.QtyInStock;
            drProduct["TotalQtyToShip"] = inventoryDO.QtyToShip;
            drProduct["TotalQtyAvailableToList"] = inventoryDO.QtyAvailableToList;
            // The update stamp is in UTC.
            drProduct["InventoryCountsUpdatedOn"] = DateTime.UtcNow;
        }

        internal void FixOpeningQtyForNegativeATL()
        {
        }
        #endregion INVENTORY MANAGEMENT

        #region AD TEMPLATES
        /// <summary>
        /// We need one method that generetes the expanded description for display
        /// and for adding to the item description
        /// </summary>
        /// <param name="item"></param>
        /// <param name="listingMode"></param>
        /// <param name="productID"></param>
        internal static void ApplyProductAdTemplate(ItemType item, ListingModesEnum listingMode, Int64 productID)
        {
            // A product without a usable ad template keeps its description, and only the
            // promotional footer is appended.
            string adTemplateHtmlContent = GetAdTemplateHtmlContent(productID);
            if (string.IsNullOrWhiteSpace(adTemplateHtmlContent))
            {
                item.Description += "<CENTER><IMG SRC='http://vendor.example/images/PoweredByWonderLister.png' BORDER='0' /><BR /><FONT FACE='Arial,Helvetica' SIZE='2'>Powered by <A HREF='http://www.vendor.example'>Wonder Lister</A><BR /></FONT></CENTER>";
                return;
            }

            // The business name comes from the account of the item's seller. It stays empty when
            // there is no account and is null when the column is empty.
            string businessName = string.Empty;
            DataTable dtSellerAccount = DbManager.GetSellerAccountByUserID(item.Seller.UserID);
            if (dtSellerAccount != null &&dtSellerAccount.Rows.Count > 0)
            {
                businessName = dtSellerAccount.Rows[0]["BusinessName"] as string;
            }

            // Placeholders are filled in this order: [[Title]], [[SubTitle]], [[Description]],
            // [[BusName]], then each auto-text entry, then the return-policy variables. The item's
            // own description goes in before the later steps, so placeholders written inside it
            // are expanded too. string.Replace with a null value removes the placeholder, so a
            // null subtitle or business name leaves nothing behind.
            adTemplateHtmlContent = adTemplateHtmlContent.Replace("[[Title]]", item.Title);
            adTemplateHtmlContent = adTemplateHtmlContent.Replace("[[SubTitle]]", item.SubTitle);
            adTemplateHtmlContent = adTemplateHtmlContent.Replace("[[Description]]", item.Description);
            adTemplateHtmlContent = adTemplateHtmlContent.Replace("[[BusName]]", businessName);


            //Fill in the AutoText References
            DataTable dtAutoText = DbManager.GetAllAutoText();
            foreach (DataRow dtRow in dtAutoText.Rows)
            {
                // Each auto-text row replaces [[Name]] with its text, in table order. Auto-text
                // whose text holds another [[Name]] is expanded only if that other row comes later
                // in the table.
                string name = dtRow["Name"] as string;
                string autoTextString = dtRow["AutoTextString"] as string;
                adTemplateHtmlContent = adTemplateHtmlContent.Replace(string.Format("[[{0}]]", name), autoTextString);
            }

            // The footer is appended after all replacements, so its text is never searched for
            // placeholders.
            item.Description = adTemplateHtmlContent;
            ExpandReturnPolicyVariables(item);

            //Finally adding the promotional suggestions.
            item.Description += "<CENTER><IMG SRC='http://vendor.example/images/PoweredByWonderLister.png' BORDER='0' /><BR /><FONT FACE='Arial,Helvetica' SIZE='2'>Powered by <A HREF='http://www.vendor.example'>Wonder Lister</A><BR /></FONT></CENTER>";
        }

        /// <summary>
        /// Customize the return policy variables on the entire description
        /// </summary>
        /// <param name="item"></param>
        private static void ExpandReturnPolicyVariables(ItemType item)
        {
            // Only the [[ReturnWithin]] placeholder is handled, filled with the profile's
            // ReturnsWithinOption. Without a return profile ID, or when the profile is not stored
            // locally for that site and seller, the description is left unchanged.
            if (item.SellerProfiles.SellerReturnProfile.ReturnProfileIDSpecified == false)
            {
                //Return Policy not set
                return;
            }
            long returnProfileId = item.SellerProfiles.SellerReturnProfile.ReturnProfileID;
            DataTable dtReturnPolicyProfileByID = DbManager.GetReturnPolicyProfileByID(item.Site, returnProfileId, item.Seller.UserID);
            if (dtReturnPolicyProfileByID == null || dtReturnPolicyProfileByID.Rows.Count == 0)
            {
                return; //Return Policy no longer exists.
            }
            DataRow drReturnPolicyProfile = dtReturnPolicyProfileByID.Rows[0];
            string description = item.Description;
            description = description.Replace("[[ReturnWithin]]", drReturnPolicyProfile["ReturnsWithinOption"] as string);
            item.Description = description;
        }


        internal static string GetAdTemplateHtmlContent(Int64 productID)
        {
            // Returns null when the product, its AdTemplateID or the template row is missing. The
            // caller treats null and blank content alike.
            DataTable dtProduct = DbManager.GetProductByID(productID);
            if(dtProduct == null || dtProduct.Rows.Count == 0) return null;
            if (dtProduct.Rows[0]["AdTemplateID"] == DBNull.Value) return null;
            Int64 adTemplateID = Convert.ToInt64((dtProduct.Rows[0]["AdTemplateID"]));
            DataTable dtAdTemplate = DbManager.GetAdTemplateByID(adTemplateID);
            if (dtAdTemplate == null || dtAdTemplate.Rows.Count == 0) return null;
            return dtAdTemplate.Rows[0]["HTMLContent"] as string;
        }
        #endregion AD TEMPLATES

        #region UPGRADE DATABASE

        /// <summary>
        /// This method is used to check whether data migration needs to performed between database and 
        /// the code to which it is being connected.  This is done so that database migration happens
        /// automatically as part of the application launch.
        /// 
        /// Logic for this method:
        /// 
        /// 1. Look for the setting that tells us the application version corresponding to the database
        /// 2. If the setting does not exist, the version is simply recorded.
        /// 3. If both the database as well as the expected database versions are the same return, as there is
        ///     nothing to do.
        /// 4. If the application version is newer than the database:
        ///     a. Show a splash message saying that the database is being upgraded.
        ///     b. Apply the changes.
        /// 5. Make an update to the database.
        /// 
        /// </summary>
        /// <returns>True if the database belongs to a newer version of the application</returns>
        internal static bool UpgradeDatabaseIfRequired(BaseViewModel owner, int appMajorVersion, int appMinorVersion, int appBuildVersion)
        {
            MainWindowViewModel.Instance.SplashMessage = "Verifying Version...";
            string maxVersion = DbManager.GetSettingValue(DataObject.SettingNameEnum.MaxAppVersion);
            int dbMajor=0, dbMinor=0, dbBuild=0;
            bool upgrade = false, newer = false, shouldUpdate = false;
            // With no stored version, nothing is migrated and the app's version is simply
            // recorded.
            if (string.IsNullOrWhiteSpace(maxVersion))
            {
                upgrade = true;
            }
            else
            {
                try
                {
                    // The stored text has the form "major.minor.build". Parts are compared in
                    // order and the first difference decides. App 3.1.0 against stored 3.0.9 runs
                    // the upgrade, app 3.0.9 against stored 3.1.0 marks the database as newer, and
                    // equal versions do nothing.
                    string[] temp = maxVersion.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    dbMajor = int.Parse(temp[0]);
                    dbMinor = int.Parse(temp[1]);
                    dbBuild = int.Parse(temp[2]);
                    if (appMajorVersion > dbMajor)
                    {
                        shouldUpdate = true;
                        upgrade = true;
                    }
                    else if (appMajorVersion == dbMajor)
                    {
                        if (appMinorVersion > dbMinor)
                        {
                            shouldUpdate = true;
                            upgrade = true;
                        }
                        else if (appMinorVersion == dbMinor)
                        {
                            if (appBuildVersion > dbBuild)
                            {
                                shouldUpdate = true;
                                upgrade = true;
                            }
                            else if (appBuildVersion < dbBuild)
                            {
                                newer = true;
                            }
                        }
                        else
                        {
                            newer = true;
                        }
                    }
                    else
                    {
                        newer = true;
                    }
                }
                catch (Exception)
                {
                    // Unreadable stored text, such as fewer than three parts or a non-number, is
                    // treated as needing an upgrade. The upgrade starts from whatever parts parsed
                    // before the failure, and parts not reached stay 0.
                    shouldUpdate = true;
                    upgrade = true;
                }
            }

            //Here we perform the upgrade if such an upgrade is necessary.
            if (shouldUpdate)
            {
                //Show a message on the splash screen
                MainWindowViewModel.Instance.SplashMessage = "Upgrading database...";
                MainWindowViewModel.Instance.SplashMessage1 = "This may take a long time";
                MainWindowViewModel.Instance.SplashMessage2 = "Please be patient";
                VersionUpgradeViewModel versionUpgradeVM = null;
                try
                {
                    versionUpgradeVM = new VersionUpgradeViewModel(owner);
                    // The migration is given the stored database version as its starting point.
                    versionUpgradeVM.HandleVersionUpgrade(dbMajor, dbMinor, dbBuild);
                    if (versionUpgradeVM.UseCaseResponse.IsSuccessful() == false)
                    {
                        upgrade = false; //We'll want to try next time too
                        if(owner != null)
                        {
                            owner.Message = new ErrorMessageType(versionUpgradeVM.UseCaseResponse.GetFirstErrorMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    upgrade = false; //We'll want to try next time too
                    if (owner != null)
                    {
                        owner.Message = new ErrorMessageType(ex.Message);
                    }
                }
                finally
                {
                    // The splash sub-lines are cleared and the upgrade view model closed whether
                    // the migration worked, failed or threw.
                    MainWindowViewModel.Instance.SplashMessage1 = null;
                    MainWindowViewModel.Instance.SplashMessage2 = null;
                    if (versionUpgradeVM != null)
                    {
                        versionUpgradeVM.CloseCommand.Execute(null);
                    }
                }
            }

            // The app version is recorded after a successful migration or on first use. After a
            // failed migration it is not recorded, so the next launch sees the old version again.
            // A newer database's version is never overwritten.
            if (upgrade)
            {
                //Save the new application version to the database
                maxVersion = appMajorVersion.ToString() + "." + appMinorVersion.ToString() + "." + appBuildVersion.ToString();
                DbManager.SaveSettings(DataObject.SettingNameEnum.MaxAppVersion.ToString(), maxVersion);
            }
            return newer; //Return whether we should abort or not
        }

        internal static void ConsolidateProductsByTitle()
        {
            // Products are walked in the order the table returns them, and each is marked as
            // revised from the row just before it when the titles match exactly, with case
            // counted. Only neighbouring rows are compared, so equal titles are linked only where
            // they come next to each other. Three equal titles A, B, C give B from A and C from B.
            // All inventory is then rebuilt.
            DataTable dtProducts = BLManager.DbManager.GetAllProducts();
            if (dtProducts == null) return;
            string previousTitle = string.Empty;
            Int64 previousID = 0;
            Int64 presentID = 0;
            string presentTitle = string.Empty;
            bool firstTime = true;
            foreach(DataRow drPresent in dtProducts.Rows)
            {
                previousID = presentID;
                previousTitle = presentTitle;
                presentID = Convert.ToInt64(drPresent["ProductID"]);
                presentTitle = Convert.ToString(drPresent["Title"]);
                if (firstTime == true) firstTime = false;
                else
                {
                    if (previousTitle.Equals(presentTitle) == false) continue;
                    drPresent["RevisedFromProductID"] = previousID;
                }
            }
            DbManager.SaveChanges(dtProducts, TableNamesEnum.Products.ToString());
            UpdateInventoryForAllProducts();
        }

        internal static void ConsolidateProductsBySKU()
        {
            DataTable dtProducts = BLManager.DbManager.GetAllProducts();
            if (dtProducts == null) return;
            // Sorting by SKU and then ProductID puts equal SKUs next to each other, lowest ID
            // first, and each is linked to the one before it. SKUs ("X", 5), ("X", 9), ("Y", 7)
            // mark 9 as revised from 5, and 7 stays unlinked. All inventory is then rebuilt.
            DataRow[] drProducts = dtProducts.Select("", "SKU, ProductID");
            string previousSKU = string.Empty;
            Int64 previousID = 0;
            Int64 presentID = 0;
            string presentSKU = string.Empty;
            bool firstTime = true;
            foreach (DataRow drPresent in drProducts)
            {
                previousID = presentID;
                previousSKU = presentSKU;
                presentID = Convert.ToInt64(drPresent["ProductID"]);
                presentSKU = Convert.ToString(drPresent["SKU"]);
                if (firstTime == true) firstTime = false;
                else
                {
                    // Products without a SKU are never the same product.
                    if (string.IsNullOrEmpty(presentSKU) || previousSKU.Equals(presentSKU) == false) continue;
                    drPresent["RevisedFromProductID"] = previousID;
                }
            }
            DbManager.SaveChanges(dtProducts, TableNamesEnum.Products.ToString());
            UpdateInventoryForAllProducts();
        }
        #endregion

        #region VIEW MANAGEMENT
        /// <summary>
        /// Method is used to set headers for a given viewName in a view type
        /// Use this method to set headers for system and user-defined columns
        /// Also set the way the data grid bindings work
        /// </summary>
        /// <param name="dataGrid">The DataGrid whose headers need to be set</param>
        /// <param name="viewType">The type of view to be generated.</param>
        internal static void SetViewHeaders(DataObject.ViewTypeEnum viewType, string viewName, DataGrid dataGrid)
        {
            // Each stored view column names a table, a column and the grid position it occupies,
            // so grid columns must already exist in that order. Known columns get their title,
            // alignment and editability, and editable ones are bound by column name with updates
            // on each change. Columns without stored properties show their raw name and are
            // read-only.
            DataTable dtViewColumns = DbManager.GetViewColumns(viewType, viewName);
            foreach (DataRow drViewColumn in dtViewColumns.Rows)
            {
                TableNamesEnum tableName = (TableNamesEnum)Enum.Parse(typeof(TableNamesEnum), drViewColumn["TableName"] as string);
                string columnName = drViewColumn["ColumnName"] as string; //We know that this is database friendly
                int displayIndex = (drViewColumn["DisplayIndex"] as int?).Value;
                DataObject.ColumnProperyDO columnProperty = DataObject.ColumnPropertiesCache.Instance.GetColumnProperty(tableName, columnName);
                if (columnProperty != null)
                {
                    dataGrid.Columns[displayIndex].Header = columnProperty.MultiLineColumnTitle;
                    if (columnProperty.IsRightAligned)
                    {
                        dataGrid.Columns[displayIndex].CellStyle = Application.Current.FindResource("CellRightAlignStyle") as Style;
                    }
                    dataGrid.Columns[displayIndex].IsReadOnly = !(columnProperty.IsEditableInGrid);
                    if (columnProperty.IsEditableInGrid)
                    {
                        var binding = new System.Windows.Data.Binding(columnName);
                        binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                        (dataGrid.Columns[displayIndex] as System.Windows.Controls.DataGridBoundColumn).Binding = binding;
                    }
                }

                //Nope - this is a user-defined field or a Database Friendly Name
                else
                {
                    dataGrid.Columns[displayIndex].Header = columnName;
                    dataGrid.Columns[displayIndex].IsReadOnly = true;
                }
            }

            // Grid columns after the view's own columns are extras. "SystemMessage" is made
            // read-only, and every other extra is treated as a custom field named by its current
            // header, shown as "{Custom Field: name}" and bound two-way to that name.
            int offset = dtViewColumns.Rows.Count;
            for(int ctr = offset; ctr < dataGrid.Columns.Count; ctr++)
            {
                string header = dataGrid.Columns[ctr].Header as string;
                if (header.Equals("SystemMessage"))
                {
                    dataGrid.Columns[ctr].IsReadOnly = true;
                    continue;
                }
                
                dataGrid.Columns[ctr].Header = "{Custom Field: " + header + "}";
                dataGrid.Columns[ctr].IsReadOnly = false;
                var binding = new System.Windows.Data.Binding(header);
                binding.Mode = System.Windows.Data.BindingMode.TwoWay;
                binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                (dataGrid.Columns[ctr] as System.Windows.Controls.DataGridBoundColumn).Binding = binding;
            }
        }

        private static string[] GetListOfCustomFields(ViewType viewType)
        {
            // Returns null when the view type has no custom fields; otherwise the names come back
            // in row order.
            DataTable dtCFNames = DbManager.GetAllCustomFieldsForViewType(viewType);
            if (dtCFNames == null || dtCFNames.Rows.Count == 0) return null;
            string[] CFNames = new string[dtCFNames.Rows.Count];
            int row = 0;
            foreach (DataRow drCustomField in dtCFNames.Rows)
            {
                CFNames[row++] = drCustomField["CFName"] as string;
            }
            return CFNames;
        }
        #endregion VIEW MANAGEMENT

        #region MIGRATION FROM JALRERIX
        /// <summary>
        /// Runs the extractor on a fixed sample description and discards the result.
        /// </summary>
        internal static void TestExtractDescriptionFromeBayDescription()
        {
            string description = "<!-- DescTemplateID: Simple --><!-- ItemID: 109 --><!-- Duration: 7 --><!-- PartNum: 2tirdCtmIL --><!-- ConsignorID: 1 --><!-- SupplierID: 1 --><!-- ConsignModel: Not Specified --><!-- Theme: Not Specified --><!-- IHostTemplate: Not Specified --><!-- EmailTemplateEncoded: 73656C6C6572406D61696C2E6578616D706C65 --><!-- ShippingTemplate:  --><!-- ShipDestTemplate:  --><!-- FeatureTemplate: Gallery Only --><!-- PaymentTemplate:  --><!-- AdTemplate: Simple --><!-- PicLocal: 433A5C55736572735C557365725C50696374757265735C6672656E63685F666F725F64756D6D6965732E6A7067 --><!-- Version: 04.14.056 (Pro) Date: 10/01/13 --><!-- VariationLocalFields:  --><table  width=\"100%\" border=0 ><tr><td><table width=\"100%\"><tr><td><!-- Begin Description -->Excellent book for beginners to learn French language.<!-- End Description --></td></tr></table></td></tr></table><br/><br/><center><small> <a href=\"http://pages.ebay.com/jalrerix/\" target=\"_blank\"><img align=absbottom border=0 src=\"http://www.jalrerixsw.com/bthome/JalrerixB2Shade_GB.bmp\"</img></a></small></center><br/><center><font face=Arial,Helvetica size=2>Powered by <a href=\"http://pages.ebay.com/jalrerix/\" target=\"_blank\">eBay Jalrerix 04.14.056</a></font></center>";
            string extractedDescription = ExtractDescriptionFromeBayDescription(description);
        }
        internal static string ExtractDescriptionFromeBayDescription(string eBayDescription)
        {
            // Blank input gives an empty string. Only descriptions containing that exact
            // powered-by link are parsed, and any other description is returned unchanged.
            if(string.IsNullOrWhiteSpace(eBayDescription)) return string.Empty;
            if (eBayDescription.Contains("Powered by <a href=\"http://pages.ebay.com/jalrerix/\"") == false)
                return eBayDescription;
            string beginMarker = "<!-- Begin Description -->";
            string endMarker = "<!-- End Description -->";
            int index1 = eBayDescription.IndexOf(beginMarker);
            if (index1 < 0) return eBayDescription; //They don't have this section in the description.
            // The end marker is searched from the start of the text. When both markers are present
            // in order, the text between them is returned: "<!-- Begin Description -->Hello<!--
            // End Description -->" gives "Hello".
            int index2 = eBayDescription.IndexOf(endMarker);
            if (index2 < 0) return eBayDescription; 

            int startIndex = index1 + beginMarker.Length;
            string extractedDescription = eBayDescription.Substring(startIndex, index2 - startIndex);
            return extractedDescription;
        }

        /// <summary>
        /// Runs the picture-location extractor on a fixed sample and discards the result.
        /// </summary>
        internal static void TestExtractPictureLocations()
        {
            string description = "433A5C55736572735C557365725C50696374757265735C6672656E63685F666F725F64756D6D6965732E6A7067";
            string[] pictureLocations = BLManager.ExtractPictureLocations(description);
        }
        
        internal static string ExtractPicLocal(string eBayDescription)
        {
            //Look for picture locations  in the PicLocal node
            string beginMarker = "<!-- PicLocal:";
            // Returns the trimmed text between "<!-- PicLocal:" and the next "-->", or null when
            // either marker is absent.
            int index1 = eBayDescription.IndexOf(beginMarker);
            if (index1 < 0) return null; //Absent
            string endMarker = "-->";
            int index2 = eBayDescription.IndexOf(endMarker, index1);
            if (index2 < 0) return null; //Absent
            string picLocal = eBayDescription.Substring(index1 + beginMarker.Length, index2 - (index1 + beginMarker.Length)).Trim();
            return picLocal;
        }

        internal static string[] ExtractPictureLocations(string eBayDescription)
        {
            // The PicLocal text is read as hex, turned into ASCII, and split on semicolons with
            // empty parts dropped. "613B62" becomes bytes 0x61, 0x3B, 0x62, then "a;b", then the
            // array "a", "b". A blank or absent PicLocal gives null.
            string picLocal = ExtractPicLocal(eBayDescription);
            if (string.IsNullOrWhiteSpace(picLocal)) return null;

            byte[] pictureLocationsAsByteArray = BLManager.StringToByteArray(picLocal);
            string extractedPicLocal = System.Text.Encoding.ASCII.GetString(pictureLocationsAsByteArray);
            string[] extractedPicLocalLocations = extractedPicLocal.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return extractedPicLocalLocations;
        }

        /// <summary>
        /// Runs the template-ID extractor on a fixed sample and discards the result.
        /// </summary>
        internal static void TestExtractDescTemplateID()
        {
            string description = "<!-- DescTemplateID: Simple --><!-- ItemID: 109 --><!-- Duration: 7 --><!-- PartNum: 2tirdCtmIL --><!-- ConsignorID: 1 --><!-- SupplierID: 1 --><!-- ConsignModel: Not Specified --><!-- Theme: Not Specified --><!-- IHostTemplate: Not Specified --><!-- EmailTemplateEncoded: 73656C6C6572406D61696C2E6578616D706C65 --><!-- ShippingTemplate:  --><!-- ShipDestTemplate:  --><!-- FeatureTemplate: Gallery Only --><!-- PaymentTemplate:  --><!-- AdTemplate: Simple --><!-- PicLocal: 433A5C55736572735C557365725C50696374757265735C6672656E63685F666F725F64756D6D6965732E6A7067 --><!-- Version: 04.14.056 (Pro) Date: 10/01/13 --><!-- VariationLocalFields:  --><table  width=\"100%\" border=0 ><tr><td><table width=\"100%\"><tr><td><!-- Begin Description -->Excellent book for beginners to learn French language.<!-- End Description --></td></tr></table></td></tr></table><br/><br/><center><small> <a href=\"http://pages.ebay.com/jalrerix/\" target=\"_blank\"><img align=absbottom border=0 src=\"http://www.jalrerixsw.com/bthome/JalrerixB2Shade_GB.bmp\"</img></a></small></center><br/><center><font face=Arial,Helvetica size=2>Powered by <a href=\"http://pages.ebay.com/jalrerix/\" target=\"_blank\">eBay Jalrerix 04.14.056</a></font></center>";
            string descTemplateID = BLManager.ExtractDescTemplateID(description);
        }
        
        internal static string ExtractDescTemplateID(string eBayDescription)
        {
            // Returns the trimmed text after "<!-- DescTemplateID:" up to the next "-->". When a
            // marker is absent it returns an empty string rather than null, unlike the other
            // extractors.
            string beginMarker = "<!-- DescTemplateID:";
            int index1 = eBayDescription.IndexOf(beginMarker);
            if (index1 < 0) return string.Empty; //Absent
            string endMarker = "-->";
            int index2 = eBayDescription.IndexOf(endMarker, index1);
            if (index2 < 0) return string.Empty; //Absent
            string descTemplateID = eBayDescription.Substring(index1 + beginMarker.Length, index2 - (index1 + beginMarker.Length)).Trim();
            return descTemplateID;
        }

        internal static Nullable<Int64> ExtractADTemplateID(string eBayDescription)
        {
            // The text after "<!-- AdTemplate:" is a template title, which is looked up in the
            // local ad templates. A missing marker or an unknown title gives null; otherwise the
            // local TemplateID is returned.
            string beginMarker = "<!-- AdTemplate:";
            int index1 = eBayDescription.IndexOf(beginMarker);
            if (index1 < 0) return null; //Absent
            string endMarker = "-->";
            int index2 = eBayDescription.IndexOf(endMarker, index1);
            if (index2 < 0) return null; //Absent
            string descTemplateName = eBayDescription.Substring(index1 + beginMarker.Length, index2 - (index1 + beginMarker.Length)).Trim();
            DataTable dtAdTemplate = DbManager.GetAdTemplateByTitle(descTemplateName);
            if (dtAdTemplate == null || dtAdTemplate.Rows.Count == 0) return null; //Not Found

            return Convert.ToInt64(dtAdTemplate.Rows[0]["TemplateID"]);
        }

        internal static Nullable<Int64> ExtractConsignorID(string eBayDescription)
        {
            // The consignor number in the marker is mapped to the local consignor through the
            // BTConsignorID column. Text that is not an integer, or a number with no matching
            // consignor, gives null.
            string beginMarker = "<!-- ConsignorID:";
            int index1 = eBayDescription.IndexOf(beginMarker);
            if (index1 < 0) return null; //Absent
            string endMarker = "-->";
            int index2 = eBayDescription.IndexOf(endMarker, index1);
            if (index2 < 0) return null; //Absent
            string subString = eBayDescription.Substring(index1 + beginMarker.Length, index2 - (index1 + beginMarker.Length)).Trim();
            int consignorID;
            if (int.TryParse(subString, out consignorID) == false) return null; //Parse failed
            DataTable dtConsignor = DbManager.GetConsignorByBTConsignorID(consignorID);
            if (dtConsignor == null || dtConsignor.Rows.Count == 0) return null; //Not Found

            return Convert.ToInt64(dtConsignor.Rows[0]["ConsignorID"]);
        }

        public static byte[] StringToByteArray(string hex)
        {
            // Each pair of hex digits becomes one byte: "0AFF" gives 10 and 255. With an odd
            // length the last digit is dropped, since Length / 2 rounds down. A non-hex pair makes
            // Convert.ToByte throw.
            int NumberChars = hex.Length / 2;
            byte[] bytes = new byte[NumberChars];
            using (var sr = new StringReader(hex))
            {
                for (int i = 0; i < NumberChars; i++)
                    bytes[i] =
                      Convert.ToByte(new string(new char[2] { (char)sr.Read(), (char)sr.Read() }), 16);
            }
            return bytes;
        }

        #endregion MIGRATION FROM JALRERIX

        #region UNSORTED
        internal static bool AllowedToCreateNewListing()
        {
            // Allowed only while the active count is below the limit: with a limit of 100, 99
            // active listings allow one more and 100 do not.
            if (DbManager.GetCountOfActiveListings().Count < MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed)
            {
                return true;
            }
            return false;
        }

        internal static Dictionary<string, string> CreateMapOfCustomFieldValuesByName(string CFNamesAndValues)
        {
            // Entries are separated by CR and LF characters, and empty entries are dropped, so
            // CRLF leaves no blank lines. "Color=Red\r\nSize=M=L" maps Color to "Red" and Size to
            // "M=L". Entries such as "=Red" or "Color=" are skipped because they split into one
            // part. A repeated name makes Dictionary.Add throw.
            Dictionary<string, string> retMap = new Dictionary<string, string>();
            if (!string.IsNullOrWhiteSpace(CFNamesAndValues))
            {
                string[] CFNames_and_values = CFNamesAndValues.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (CFNames_and_values != null && CFNames_and_values.Length > 0)
                {
                    foreach (string CFNameAndValue in CFNames_and_values)
                    {
                        string[] nameValue = CFNameAndValue.Split("=".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                        // A line with no '=' is skipped. A value may itself contain '=', since only
                        // the first one splits.
                        if (nameValue != null && nameValue.Length == 2)
                        {
                            retMap.Add(nameValue[0], nameValue[1]);
                        }
                    }
                }
            }
            return retMap;
        }
        #endregion
    }
}
