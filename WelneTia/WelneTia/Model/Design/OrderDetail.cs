/*
 * A design-time order line holding description, Number, SKU, spec, unit and unit price on top of
 * BaseModel.
 */
using QuavoTor.Model;

namespace WelneTia.Model.Design
{
    public class OrderDetail : BaseModel
    {
        public string? Description { get; set; }
        public decimal Number { get; set; }
        public string? Sku { get; set; }
        public string? Spec { get; set; }
        public string? Unit { get; set; }
        public decimal UnitPrice { get; set; }
    }
}
