/*
 * Declares where printing gets its field mappings: one list for order product rows and one for the
 * remaining print fields.
 */
using System.Collections.Generic;
using WelneTia.Model.Bindable;

namespace WelneTia.Model.Design
{
    /// <summary>
    /// IPrintFieldMapping 
    /// </summary>
    public interface IPrintFieldMapping
    {
        List<FieldMappingData<ShowPrintOrderProductModel>> GetContentkeyMap();
        List<FieldMappingData<ShowPrintModel>> GetOtherkeyMap();
    }
}
