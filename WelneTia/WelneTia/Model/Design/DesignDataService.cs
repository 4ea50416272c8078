/*
 * Supplies sample data for design-time views without any service calls. GetData builds ten new
 * instances of any class and fills each string property with the property name plus the loop index
 * by reflection. GetSomeModels returns two empty BaseModel objects. The other two methods build
 * typed results with BaseModel.Create from the DesJson text resources. No state is shared between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelneTia.Model.Contract;
using QuavoTor.Model;

using Prod931 = WelneTia.Model.Contract.Prod931;

namespace WelneTia.Model.Design
{
    public static class DesignDataService
    {
        /// <summary>
        /// 获取设计数据
        /// </summary>
        /// <returns></returns>
        public static List<T> GetData<T>() where T : class, new()
        {
            List<T> res = new List<T>();

            for (int i = 0; i < 10; i++)
            {
                T model = new T();
                // Only properties whose type name is exactly "String" are set; every other
                // property keeps its default, so on pass i = 3 a Name property gets "Name3".
                foreach (PropertyInfo p in model.GetType().GetProperties())
                {
                    var ptype = p.PropertyType.Name;
                    if (ptype == "String")
                        p.SetValue(model, $"{p.Name}{i}", null);
                }
                res.Add(model);
            }
            return res;
        }

        /// <summary>
        /// 拿到一些示例模型
        /// </summary>
        /// <returns></returns>
        public static List<BaseModel> GetSomeModels()
        {
            return new List<BaseModel>() { new BaseModel(), new BaseModel() };
        }

        /// <summary>
        /// 拿到一些示例商品模型
        /// </summary>
        /// <returns></returns>
        public static List<Prod931> GetSomeProds()
        {
            // Only the list member of the created R931Prod is returned, copied into a new List by
            // ToList.
            return BaseModel.Create<R931Prod>(Resource.data.DesJson.R931Prod).list.ToList();
        }

        public static R990OrderMeeting<List990> GetGetOrderMeetingList()
        {
            return BaseModel.Create<R990OrderMeeting<List990>>(Resource.data.DesJson.R990rderMeeting);
        }
    }
}
