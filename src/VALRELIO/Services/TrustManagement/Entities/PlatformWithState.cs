/*
 * Flattens one platform's code, name, addresses and trust-center site together with the state of a
 * single relation it takes part in; PlatformService.QueryPlatforms builds one per matching
 * relation.
 */
namespace VALRELIO.Services.TrustManagement.Entities
{
    /// <summary>
    /// 平台及其与某平台的关系状态
    /// </summary>
    public class PlatformWithState
    {
        public string PlatformCode { get; set; }

        public string PlatformName { get; set; }

        public string PlatformInternet { get; set; }

        public string PlatformIntranet { get; set; }

        public string TrustCenterWebSite { get; set; }

        /// <summary>
        /// 关系状态（PlatformRelationState）
        /// </summary>
        public int RelationState { get; set; }
    }
}
