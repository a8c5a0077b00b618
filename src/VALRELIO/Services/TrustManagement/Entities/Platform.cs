using System;

namespace VALRELIO.Services.TrustManagement.Entities
{
    /// <summary>
    /// 平台信息实体
    /// </summary>
    public class Platform
    {
        /// <summary>
        /// 索引ID
        /// </summary>
        public Int64 PlatformID { get; set; }

        /// <summary>
        /// 所属系统编码
        /// </summary>
        public string PlatformCode { get; set; }

        /// <summary>
        /// 所属系统名称
        /// </summary>
        public string PlatformName { get; set; }

        /// <summary>
        /// 外网
        /// </summary>
        public string PlatformInternet { get; set; }

        /// <summary>
        /// 内网
        /// </summary>
        public string PlatformIntranet { get; set; }

        /// <summary>
        /// 信任中心Web站点地址
        /// </summary>
        public string TrustCenterWebSite { get; set; }

        /// <summary>
        /// 是信任中心
        /// </summary>
        public Boolean IsTrustCenter { get; set; }

        /// <summary>
        /// 是本地平台
        /// </summary>
        public Boolean IsLocal { get; set; }

        /// <summary>
        /// 信任中心已同意
        /// </summary>
        public Boolean IsAgree { get; set; }

        /// <summary>
        /// Property names are the element names in the XML data file, so renaming one leaves stored
        /// values unread.
        /// </summary>
        public long PlatformkeyID { get; set; }
    }
}
