/*
 * Dictionary request; Version is the only field it adds to S_Base.
 */
using System;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S901Dict : S_Base
    {
        /// <summary>
        /// 不传时或者传空值时，返回所有字段
        /// </summary>
        public string Version { get; set; }
    }
}
