using GalaSoft.MvvmLight;
using QuavoTor.Common.Serializer;

namespace QuavoTor.Model
{
    /// <summary>
    /// 可绑定模型基类
    /// </summary>
    public class BaseModel : ObservableObject
    {
        /// <summary>
        /// 由 JSON 创建对象
        /// </summary>
        public static T Create<T>(string json)
        {
            return JsonNetSerializer.Deserialize<T>(json);
        }
    }
}
