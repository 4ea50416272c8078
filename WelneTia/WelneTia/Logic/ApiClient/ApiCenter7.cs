/*
 * Provides two abstract REST client bases that differ only in MicroServiceName, "api-customer" or
 * "api-sr". Both build request URLs the same way: an empty baseUrl falls back to
 * BaseManager.Url_MicroService, and the endpoint path is appended right after the service name.
 * Concrete clients supply only RestApiTag and their request and reply types.
 */
namespace WelneTia.Logic.ApiClient {
    using Newtonsoft.Json;
    using QuavoTor.Logic.ApiClient.RestApi;
    using QuavoTor.Model.Contract;
    #region 基础层

    /// <summary>
    /// 客户微服务Api
    /// </summary>
    public abstract class BaseCustomerRestApiClient<S,R> : BaseRestApiClient<S, R>
      where S : S_Base, new()
      where R : class {
      #region override
      /// <summary>
      /// 微服务名称
      /// </summary>
      protected override string MicroServiceName { get { return "api-customer"; } }
      #endregion
      #region override 
      /// <summary>
      /// 自定义get Url
      /// </summary>
      /// <param name="apiTag">接口名</param>
      /// <param name="info">请求参数</param>
      /// <returns></returns>
      protected override string CombineGetUrl(string apiTag, string info, string baseUrl = "") {
        baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;
        return string.Format("{0}/{1}{2}?info={3}", baseUrl, MicroServiceName, apiTag, info);
      }

      /// <summary>
      /// 自定义post Url
      /// </summary>
      /// <param name="serviceName">服务名</param>
      /// <param name="apiTag">接口名</param>
      /// <returns></returns>
      protected override string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "") {
        // Uses the serviceName argument, not MicroServiceName, so the caller decides the service
        // segment: "B/" + serviceName + apiTag.
        baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;
        return string.Format("{0}/{1}{2}", baseUrl, serviceName, apiTag);
      }
      #endregion
    }

    /// <summary>
    /// SR微服务Api
    /// </summary>
    public abstract class BaseSrRestApiClient<S, R> : BaseRestApiClient<S, R>
      where S : S_Base, new()
      where R : class {
      #region override
      /// <summary>
      /// 微服务名称
      /// </summary>
      protected override string MicroServiceName { get { return "api-sr"; } }
      #endregion
      #region override 
      /// <summary>
      /// 自定义get Url
      /// </summary>
      /// <param name="apiTag">接口名</param>
      /// <param name="info">请求参数</param>
      /// <returns></returns>
      protected override string CombineGetUrl(string apiTag, string info, string baseUrl = "") {
        baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;
        return string.Format("{0}/{1}{2}?info={3}", baseUrl, MicroServiceName, apiTag, info);
      }

      /// <summary>
      /// 自定义post Url
      /// </summary>
      /// <param name="serviceName">服务名</param>
      /// <param name="apiTag">接口名</param>
      /// <returns></returns>
      protected override string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "") {
        baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;
        return string.Format("{0}/{1}{2}", baseUrl, serviceName, apiTag);
      }
      #endregion
    }
    #endregion
}
