using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Services
{
    /// <summary>
    /// 平台服务
    /// </summary>
    public interface IPlatformService : IEntityService<Platform>
    {
        /// <summary>
        /// 平台编码对应的平台ID，不存在时为0
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        long ExistByPlatformCode(string platformCode);

        /// <summary>
        /// 按平台编码获取平台，不存在时为null
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        Platform GetEntityByPlatformCode(string platformCode);

        /// <summary>
        /// 与该平台有关系（请求或应答）的平台及其关系状态
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        PlatformWithState[] QueryPlatforms(string platformCode);
    }
}
