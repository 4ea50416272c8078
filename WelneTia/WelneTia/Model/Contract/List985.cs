namespace WelneTia.Model.Contract {
	/// <summary>
	/// Reconciliation totals row for one verification period; every amount is carried as a string,
	/// so arithmetic needs parsing first.
	/// </summary>
	public class List985 {
		/// <summary>
		/// 合计应收（总计-实付总计）
		/// </summary>
		public string totalDuein { get; set; }

		/// <summary>
		/// 实付合计
		/// </summary>
		public string totalRecv { get; set; }

		/// <summary>
		/// 合计未收 （应收总计-实收总计）
		/// </summary>
		public string totalUnRecv { get; set; }

		/// <summary>
		/// 合计配送费
		/// </summary>
		public string deliveryFee { get; set; }

		/// <summary>
		/// 合计服务费
		/// </summary>
		public string serviceFee { get; set; }

		/// <summary>
		/// 货款合计
		/// </summary>
		public string subtotal { get; set; }

		/// <summary>
		/// Unit count, id, name and price of the TEU line this total belongs to, kept as text like
		/// the amounts above.
		/// </summary>
		public string teuCount { get; set; }

		public string teuId { get; set; }

		public string teuName { get; set; }

		public string teuPrice { get; set; }

		/// <summary>
		/// Verification time for this total, passed through as text with no format enforced here.
		/// </summary>
		public string verificationTime { get; set; }

		/// <summary>
		/// 核销结束日期
		/// </summary>
		public string endDate { get; set; }
	}

	/// <summary>
	/// One row of a billing collect listing, identified by the query BID it was fetched under.
	/// </summary>
	public class List986 {
		/// <summary>
		/// 查询条件的BID
		/// </summary>
		public string bid { get; set; }

		/// <summary>
		/// Serial number, state, cycle, amount and time are text; sorting or summing them needs
		/// parsing first.
		/// </summary>
		public string serialNumber { get; set; }

		public string verificationState { get; set; }

		public string billingCycle { get; set; }

		public string serviceAmount { get; set; }

		public string verificationTime { get; set; }
	}

	/// <summary>
	/// Paged billing collect response; pageNo, totalPage, pageSize and totalCount describe the
	/// paging, list holds only the current page.
	/// </summary>
	public class R986BillingManagerCollect {
		/// <summary>
		/// 核销汇总总计列表
		/// </summary>
		public List986[] list { get; set; }
		/// <summary>
		/// 当前页码
		/// </summary>
		public int pageNo { get; set; }
		/// <summary>
		/// 总页数
		/// </summary>
		public int totalPage { get; set; }

		/// <summary>
		/// 每页多少条数据
		/// </summary>
		public int pageSize { get; set; }

		/// <summary>
		/// 归属类型
		/// </summary>
		public string type { get; set; }

		/// <summary>
		/// 总记录条数
		/// </summary>
		public int totalCount { get; set; }

		/// <summary>
		/// 合计开票
		/// </summary>
		public string invoiceAmount { get; set; }
	}

	/// <summary>
	/// One invoice application record with mailing, tax and courier details; only id is numeric,
	/// every other field is text.
	/// </summary>
	public class List987 {
		public int id { get; set; }
		public string applyCode { get; set; }
		public string businessName { get; set; }
		public string billingAmount { get; set; }
		public string billingType { get; set; }

		/// <summary>
		/// Person the invoice is mailed to, paired with addresserPhone below.
		/// </summary>
		public string addresser { get; set; }

		/// <summary>
		/// 记账人电话
		/// </summary>
		public string addresserPhone { get; set; }

		/// <summary>
		/// 邮寄区域（省市开放市）
		/// </summary>
		public string mailingArea { get; set; }

		/// <summary>
		/// 邮寄地址（详细地址）
		/// </summary>
		public string mailingAddress { get; set; }

		/// <summary>
		/// Id of the reviewer attached to this application.
		/// </summary>
		public string auditId { get; set; }

		/// <summary>
		/// 公司名
		/// </summary>
		public string companyName { get; set; }

		/// <summary>
		/// 纳税人识别号
		/// </summary>
		public string taxNo { get; set; }

		/// <summary>
		/// 开户行
		/// </summary>
		public string openBank { get; set; }

		/// <summary>
		/// 银行账户
		/// </summary>
		public string accountNo { get; set; }

		/// <summary>
		/// 注册地址
		/// </summary>
		public string businessRegAddress { get; set; }

		/// <summary>
		/// 注册地电话
		/// </summary>
		public string businessRegTel { get; set; }

		/// <summary>
		/// Schedule and timestamps of the application as text; fields not yet reached may arrive
		/// empty or null.
		/// </summary>
		public string billingSchedule { get; set; }
		public string applyTime { get; set; }
		public string billingTime { get; set; }
		public string sendTime { get; set; }
		public string express { get; set; }
		public string courierNumber { get; set; }
	}

	/// <summary>
	/// Paged invoice application response; list holds only the current page.
	/// </summary>
	public class R987BillingRecordDetail {
		public List987[] list { get; set; }
		/// <summary>
		/// 当前页码
		/// </summary>
		public int pageNo { get; set; }

		/// <summary>
		/// 总页数
		/// </summary>
		public int totalPage { get; set; }

		/// <summary>
		/// 每页多少条数据
		/// </summary>
		public int pageSize { get; set; }

		/// <summary>
		/// 归属类型
		/// </summary>
		public string type { get; set; }

		/// <summary>
		/// 总记录条数
		/// </summary>
		public int totalCount { get; set; }
	}

	/// <summary>
	/// Minimum order amount for one dealer, returned as a string.
	/// </summary>
	public class R988MinOrderAmount {
		public string dealerId { get; set; }

		public string minOrderAmount { get; set; }
	}
}
