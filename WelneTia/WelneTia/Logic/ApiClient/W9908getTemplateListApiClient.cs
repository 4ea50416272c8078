using QuavoTor.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
  /// <summary>
  /// Client for the coupon template search; each instance carries one request built from the base
  /// class's sender factory, posted as JSON to the coupon service.
  /// </summary>
  public class W9908getTemplateListApiClient : BaseCouponRestApiClient<S9908getTemplateList, R_List<R9908getTemplateList>>
  {
      /// <summary>
      /// Callers fill the filter fields on this object between construction and ExecutePost; the
      /// instance is not reset after posting.
      /// </summary>
      public S9908getTemplateList Sender { get; set; }

      public W9908getTemplateListApiClient()
      {
          // Built in the constructor so createdBy is already set before any caller edits the
          // filters.
          Sender = GetSender();
      }

      protected override string RestApiTag
      {
          get { return "/api/coupons/9908/v1/getTemplateList"; }
      }

      /// <summary>
      /// Returns the paged template list; the result wrapper comes from the base client and is not
      /// inspected here.
      /// </summary>
      public override R_Rest_InfoResult<R_List<R9908getTemplateList>> ExecutePost()
      {
          return PostInfo(Sender);
      }
  }

  /// <summary>
  /// Search filter for coupon templates. The string filters go to the service as given; calType
  /// left empty asks for all calculation types.
  /// </summary>
  public class S9908getTemplateList : S_Base
  {
      /// <summary>
      /// 来源
      /// </summary>
      public string source { get; set; }
      /// <summary>
      /// 券状态
      /// </summary>
      public string status { get; set; }
      /// <summary>
      /// 变价分摊
      /// </summary>
      public string srChange { get; set; }
      /// <summary>
      /// 优惠券类型Id
      /// </summary>
      public string id { get; set; }
      /// <summary>
      /// 优惠券标题名称
      /// </summary>
      public string title { get; set; }
      /// <summary>
      /// 简称
      /// </summary>
      public string exolian { get; set; }
      /// <summary>
      /// 所属类型
      /// </summary>
      public string belonType { get; set; }
      /// <summary>
      /// 所属渠道
      /// </summary>
      public string invName { get; set; }
      /// <summary>
      /// 会员等级名称
      /// </summary>
      public string gradeName { get; set; }
      /// <summary>
      /// 云店Id
      /// </summary>
      public string areaName { get; set; }
      /// <summary>
      /// 发券店铺
      /// </summary>
      public string applyName { get; set; }
      /// <summary>
      /// Sent alongside applyName; either may be left unset.
      /// </summary>
      public string applyId { get; set; }
      /// <summary>
      /// 排除类型
      /// </summary>
      public string excludeType { get; set; }
      /// <summary>
      /// 创建时间
      /// </summary>
      public string startTime { get; set; }
      /// <summary>
      /// 创建时间
      /// </summary>
      public string endTime { get; set; }
      /// <summary>
      /// 创建人
      /// </summary>
      public string createdBy { get; set; }

      /// <summary>
      /// 优惠券编号
      /// </summary>
      public string code { get; set; }

      /// <summary>
      /// 分页，页数
      /// </summary>
      public int pageNo { get; set; }

      /// <summary>
      /// 分页，每页记录数
      /// </summary>
      public int pageSize { get; set; }

      /// <summary>
      /// 计算类型(0 按账计算,1 按行计算,2 按卷计算，空为查询所有)
      /// </summary>
      public string calType { get; set; }

      /// <summary>
      /// 券使用门店
      /// </summary>
      public string sellAreaName { get; set; }

      /// <summary>
      /// 会员等级类型
      /// </summary>
      public string gradeType { get; set; }

      /// <summary>
      /// 客户规则类型
      /// </summary>
      public string applyRuleType { get; set; }

      /// <summary>
      /// Every search is scoped to the signed-in customer by default; a caller must overwrite
      /// createdBy to search across creators.
      /// </summary>
      public S9908getTemplateList()
      {
          createdBy = BaseManager.CustomerId;
      }
  }

  /// <summary>
  /// One template row. Several fields sent as strings in the request (source, status, srChange,
  /// belonType) come back as integers, so values must parse as numbers or deserialization fails.
  /// </summary>
  public class R9908getTemplateList : R_Base
  {
      public int source { get; set; }
      public int status { get; set; }
      public int srChange { get; set; }
      /// <summary>
      /// 优惠券类型Id
      /// </summary>
      public string id { get; set; }
      /// <summary>
      /// 优惠券标题名称
      /// </summary>
      public string title { get; set; }
      /// <summary>
      /// 简称
      /// </summary>
      public string exolian { get; set; }
      /// <summary>
      /// Names in the response come paired with numeric ids (invName with invId, gradeName with
      /// gradeId and so on), while the request filters by name only.
      /// </summary>
      public int belonType { get; set; }
      public string invName { get; set; }
      public int invId { get; set; }
      public string gradeName { get; set; }
      public int gradeId { get; set; }
      public string areaName { get; set; }
      public int areaId { get; set; }
      public string applyName { get; set; }
      public int applyId { get; set; }
      public string excludeType { get; set; }
      /// <summary>
      /// Timestamps are kept as the server's strings and are not parsed here.
      /// </summary>
      public string created { get; set; }
      public string createdBy { get; set; }
      public string updated { get; set; }
      public string updatedBy { get; set; }
      public string code { get; set; }
      public string desc { get; set; }
      public string validityTime { get; set; }
      /// <summary>
      /// 会员等级类型
      /// </summary>
      public string gradeType { get; set; }
      /// <summary>
      /// 客户规则类型
      /// </summary>
      public string applyRuleType { get; set; }
      /// <summary>
      /// 领券ID
      /// </summary>
      public string receiveCouponConfigId { get; set; }
      /// <summary>
      /// 增送ID
      /// </summary>
      public string automateConfigId { get; set; }
  }
}
