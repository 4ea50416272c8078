/*
 * An empty class: it has no properties, and an instance holds nothing.
 */
namespace WelneTia.Model.Contract
{
    public class R964UpdataEmployee
    {
    }
}
