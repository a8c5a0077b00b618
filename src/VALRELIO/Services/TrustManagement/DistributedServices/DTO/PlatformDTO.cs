/*
 * Carries one platform's code, name, internet and intranet addresses, trust-center site and
 * trust-center flag across the service boundary as the data contract named Platform. It can also
 * nest related platforms in RelationPlatforms. The contract classes fill it from stored Platform
 * entities, or read it to build new ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VALRELIO.Services.TrustManagement.DistributedServices.DTO
{
    /// <summary>
    /// PlatformInfo（平台信息）数据传输对象
    /// </summary>
    [DataContractAttribute(Name = "Platform")]
    public class PlatformDTO
    {

        /// <summary>
        /// 索引ID
        /// </summary>
        [DataMember]
        public Int64 PlatformID { get; set; }

        /// <summary>
        /// 所属系统编码
        /// </summary>
        [DataMember]
        public string PlatformCode { get; set; }

        /// <summary>
        /// 所属系统名称
        /// </summary>
        [DataMember]
        public string PlatformName { get; set; }

        /// <summary>
        /// 外网
        /// </summary>
        [DataMember]
        public string PlatformInternet { get; set; }

        /// <summary>
        /// 内网
        /// </summary>
        [DataMember]
        public string PlatformIntranet { get; set; }

        /// <summary>
        /// 信任中心Web站点地址
        /// </summary>
        [DataMember]
        public string TrustCenterWebSite { get; set; }

        /// <summary>
        /// Starts as an empty list, so GetLocalPlatform can call Add on RelationPlatforms without a
        /// null check. The setter can still replace it with any list, including null.
        /// </summary>
        private List<PlatformDTO> _list = new List<PlatformDTO>();

        /// <summary>
        /// 属性: 管理的系统
        /// </summary>
        [DataMember]
        public List<PlatformDTO> RelationPlatforms
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// 属性: 是信任中心
        /// </summary>
        [DataMember]
        public Boolean IsTrustCenter { get; set; }

        /// <summary>
        /// Copied into the entity by RegistToTrustCenter. GetAllPlatform, GetLocalPlatform and
        /// GetPlatformByCode never set it, so it stays 0 in their results.
        /// </summary>
        [DataMember]
        public long PlatformkeyID { get; set; }
    }
}
