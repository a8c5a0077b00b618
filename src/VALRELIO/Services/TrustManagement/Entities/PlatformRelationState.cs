namespace VALRELIO.Services.TrustManagement.Entities
{
    /// <summary>
    /// 平台信任关系状态
    /// </summary>
    public enum PlatformRelationState
    {
        /// <summary>
        /// 申请待处理
        /// </summary>
        RequestDeal = 0,

        /// <summary>
        /// 已建立关系
        /// </summary>
        RelationedState = 1,

        /// <summary>
        /// 允许（即已建立关系）
        /// </summary>
        AllowState = RelationedState
    }
}
