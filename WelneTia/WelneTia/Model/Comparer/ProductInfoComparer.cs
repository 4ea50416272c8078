/*
 * Treats two ShowProdModel items as equal when their Info.prodId matches, and hashes that same id
 * so hashed collections agree.
 */
using System.Collections.Generic;
using WelneTia.Model.Bindable;

namespace WelneTia.Model.Comparer
{
    public class ProductInfoComparer : IEqualityComparer<ShowProdModel>
    {
        public bool Equals(ShowProdModel x, ShowProdModel y)
        {
            return x.Info.prodId == y.Info.prodId;
        }

        public int GetHashCode(ShowProdModel obj)
        {
            return obj.Info.prodId.GetHashCode();
        }
    }
}
