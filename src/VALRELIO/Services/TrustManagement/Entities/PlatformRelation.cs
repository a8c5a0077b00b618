using System;

namespace VALRELIO.Services.TrustManagement.Entities
{
    /// <summary>
    /// 平台信任关系实体
    /// </summary>
    public class PlatformRelation
    {
        /// <summary>
        /// 索引ID
        /// </summary>
        public Int64 ID { get; set; }

        /// <summary>
        /// 请求平台编码
        /// </summary>
        public string RequesterPlat { get; set; }

        /// <summary>
        /// 应答平台编码
        /// </summary>
        public string ReplayPlat { get; set; }

        /// <summary>
        /// 关系状态（PlatformRelationState）
        /// </summary>
        public int RelationState { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
