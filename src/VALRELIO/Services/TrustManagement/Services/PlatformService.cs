/*
 * Platform entity service keyed by PlatformID, with lookups by code and a query that joins a
 * platform's relations, in either direction, to the platforms on their other side; that query
 * takes the relation service from ServiceFactory, so JoinServices must have registered it first.
 */
using System.Linq;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Services
{
    /// <summary>
    /// 平台服务
    /// </summary>
    public class PlatformService : EntityService<Platform>, IPlatformService
    {
        public PlatformService(XmlEntityStore store)
            : base(store, "PlatformID")
        {
        }

        public long ExistByPlatformCode(string platformCode)
        {
            Platform _platform = GetEntityByPlatformCode(platformCode);
            return _platform == null ? 0 : _platform.PlatformID;
        }

        public Platform GetEntityByPlatformCode(string platformCode)
        {
            // If several platforms share a code, the first one GetEntityList returns wins.
            return GetEntityList(p => p.PlatformCode == platformCode).FirstOrDefault();
        }

        public PlatformWithState[] QueryPlatforms(string platformCode)
        {
            IPlatformRelationService _platformRelationService = ServiceFactory.GetService<IPlatformRelationService>();
            var relations = _platformRelationService.GetEntityList(r => r.RequesterPlat == platformCode || r.ReplayPlat == platformCode);
            // For code TC, relation P1→TC yields P1 and TC→P2 yields P2; relations whose other
            // platform is not stored are dropped, and pending and established states alike are
            // kept.
            return (from r in relations
                    let p = GetEntityByPlatformCode(r.RequesterPlat == platformCode ? r.ReplayPlat : r.RequesterPlat)
                    where p != null
                    select new PlatformWithState
                    {
                        PlatformCode = p.PlatformCode,
                        PlatformName = p.PlatformName,
                        PlatformInternet = p.PlatformInternet,
                        PlatformIntranet = p.PlatformIntranet,
                        TrustCenterWebSite = p.TrustCenterWebSite,
                        RelationState = r.RelationState
                    }).ToArray();
        }
    }
}
