/*
 * Base class for a print source, with defaults of no data or templates, no header, dealer
 * declaration or extra info, and paged printing. Subclasses override what they need.
 */
using System;
using System.Collections.Generic;

namespace QuavoTor.Service.Printer
{
    public class BasePrintSource
    {
        public BasePrintSource.OnPrintComplatedDelegate OnPrintComplated;
		/// <summary>
		/// The callback receives a success flag, a message and the records to print.
		/// </summary>
		public virtual void GetData(Action<bool, string, IList<BasePrintData>> successAction)
		{
		}

		public virtual List<PrintTemplateModel> GetPrintTemplates()
		{
			return null;
		}

		public virtual bool GetIsHasDealerDeclaration()
		{
			return false;
		}

		public virtual bool GetIsHasHeader()
		{
			return false;
		}

		public virtual bool GetSrInfoVisble()
		{
			return false;
		}

		public virtual void PrintComplate(bool isPrinted)
		{
		}

		public virtual QuavoTor.Service.Printer.Render.PrintPagingMode GetPagingMode()
		{
			return QuavoTor.Service.Printer.Render.PrintPagingMode.Paging;
		}

        #region 回调声明
        public delegate void OnPrintComplatedDelegate(bool IsComplated);
        #endregion
	}
}
