/*
 * Holds one configuration's unit prices as decimals for CommonDal's mapping. ConfigFeeID is
 * declared first, so it is the auto-increment key, and ConfigID ties the row to a configuration.
 */
namespace VelveTia.Entity
{
    /// <summary>
    /// The unit prices of a configuration, read by ConfigsBLL.GetUnitCost (table ConfigFee).
    /// </summary>
    public class ConfigFeeEntity
    {
        public int ConfigFeeID { get; set; }
        public int ConfigID { get; set; }
        public decimal NormalPurchase { get; set; }
        public decimal NormalColorPrice { get; set; }
        public decimal ColorPrice { get; set; }
        public decimal DoubleColorPrice { get; set; }
        public decimal GrayPrice { get; set; }
        public decimal OcrPrice { get; set; }
        public decimal A4OcrPrice { get; set; }
        public decimal A3OcrPrice { get; set; }
        public decimal NormalOCRPurchase { get; set; }
        public decimal BlackPrice { get; set; }
        public decimal FullColorPrice { get; set; }
        public decimal A3Price { get; set; }
        public decimal A4Price { get; set; }
        /// <summary>
        /// ToEntities skips NULL cells, so a missing price reads as 0 while a missing IsHD reads as
        /// null.
        /// </summary>
        public string IsHD { get; set; }
    }
}
