using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Services
{
    /// <summary>
    /// 平台关系服务
    /// </summary>
    public interface IPlatformRelationService : IEntityService<PlatformRelation>
    {
    }
}
