/*
 * Answers read requests about this installation. GetLocalPlatform takes the first platform matched
 * by LocalPlatformCriteria and copies its details. It then gets, through QueryPlatforms, the
 * platforms linked to that code, and nests in RelationPlatforms only those whose relation state is
 * AllowState. It returns null when no local platform is found. GetPlatformByCode maps one stored
 * platform to a DTO.
 */
using System.Collections.Generic;
using System.Linq;

using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Services;
using VALRELIO.Services.TrustManagement.Biz.PlatformCriterias;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;

namespace VALRELIO.Services.TrustManagement.DistributedServices
{
    public class PlatformExternalContract : IPlatformExternalContract
    {
        public PlatformDTO GetLocalPlatform() {
            PlatformDTO _platFormDTO = new PlatformDTO();
            LocalPlatformCriteria platformCriteria = new LocalPlatformCriteria();
            IPlatformService _platFormService = ServiceFactory.GetService<IPlatformService>();
            IList<Platform> platformList = _platFormService.GetEntityList(platformCriteria.GetCriteria());
            if (platformList.Count > 0)
            {
                Platform _platform = platformList[0];
                _platFormDTO.PlatformInternet = _platform.PlatformInternet;
                _platFormDTO.PlatformIntranet = _platform.PlatformIntranet;
                _platFormDTO.PlatformCode = _platform.PlatformCode;
                _platFormDTO.PlatformName = _platform.PlatformName;
                // The local platform's TrustCenterWebSite is not copied, although it is copied for
                // each related platform below.
                _platFormDTO.IsTrustCenter = _platform.IsTrustCenter;

                // Each PlatformWithState pairs a related platform's details with its relation
                // state, which the filter below reads.
                PlatformWithState[] p = _platFormService.QueryPlatforms(_platform.PlatformCode);

                // The query is deferred and runs once in the foreach below. Related platforms in
                // any state other than AllowState are left out of RelationPlatforms.
                var relationPlatFormList = from m in p
                                           where m.RelationState == (int)PlatformRelationState.AllowState
                                           select m;

                foreach (var info in relationPlatFormList)
                {
                    PlatformDTO _relationPlatFormDTO = new PlatformDTO();
                    _relationPlatFormDTO.PlatformInternet = info.PlatformInternet;
                    _relationPlatFormDTO.PlatformIntranet = info.PlatformIntranet;
                    _relationPlatFormDTO.TrustCenterWebSite = info.TrustCenterWebSite;
                    _relationPlatFormDTO.PlatformCode = info.PlatformCode;
                    _relationPlatFormDTO.PlatformName = info.PlatformName;

                    _platFormDTO.RelationPlatforms.Add(_relationPlatFormDTO);
                }
                return _platFormDTO;
            }
            return null;
            
        }

        public PlatformDTO GetPlatformByCode(string platformCode) {
            IPlatformService _platFormService =
            ServiceFactory.GetService<IPlatformService>();
            // There is no null check here. If no platform has this code, reading its properties
            // throws, rather than returning null as GetLocalPlatform does.
            Platform _platform = _platFormService.GetEntityByPlatformCode(platformCode);
            return new PlatformDTO() { 
                PlatformCode =  _platform.PlatformCode,
                PlatformInternet = _platform.PlatformInternet,
                PlatformIntranet = _platform.PlatformIntranet,
                PlatformName = _platform.PlatformName,
                TrustCenterWebSite = _platform.TrustCenterWebSite
            };
        }
    }
}
