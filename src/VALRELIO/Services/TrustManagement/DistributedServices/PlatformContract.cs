/*
 * Implements the platform-trust service. Each operation fetches IPlatformService or
 * IPlatformRelationService from ServiceFactory, maps between PlatformDTO and the Platform or
 * PlatformRelation entities, and reports success as a service result above zero. A registered
 * platform is stored as neither local nor a trust center, and JoinTrustCenter later marks it
 * agreed. A trust relation is inserted in the RequestDeal state and later moved to
 * RelationedState. The two forwarding methods first do the step locally; then, if the platform
 * they check is not a trust center, they repeat the call on that platform's own service over HTTP.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.TrustManagement.Services;
using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Services.TrustManagement.Biz.PlatformCriterias;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;
using VALRELIO.Runtime.Biz.Service;
namespace VALRELIO.Services.TrustManagement.DistributedServices
{
    /// <summary>
    /// The only field is the relative service path that is appended to a platform's
    /// PlatformInternet address when a call is forwarded. Services are fetched again on every call.
    /// </summary>
    public class PlatformContract : IPlatformContract
    {
        // 注册对象的URL地址
        private string _platFormServiceUrl = "/WebService/Trust/PlatformInternalService.svc";

        /// <summary>
        /// 注册平台信息到信任中心
        /// </summary>
        /// <param name="_platFormDTO"></param>
        /// <returns></returns>
        public bool RegistToTrustCenter(VALRELIO.Services.TrustManagement.DistributedServices.DTO.PlatformDTO _platFormDTO)
        {

            IPlatformService _platFormService =
                ServiceFactory.GetService<IPlatformService>();

            Platform _platform = new Platform();

            _platform.PlatformCode = _platFormDTO.PlatformCode;
            _platform.PlatformName = _platFormDTO.PlatformName;
            _platform.PlatformInternet = _platFormDTO.PlatformInternet;
            _platform.PlatformIntranet = _platFormDTO.PlatformIntranet;
            _platform.TrustCenterWebSite = _platFormDTO.TrustCenterWebSite;
            // IsTrustCenter and IsLocal are forced to false whatever the incoming DTO says. This
            // means a platform registered from outside is never stored as the local one or as a
            // trust center.
            _platform.IsTrustCenter = false;
            _platform.IsLocal = false;
            // The DTO's PlatformID and RelationPlatforms are not copied onto the new entity.
            _platform.PlatformkeyID = _platFormDTO.PlatformkeyID;

            // Returns true only when InsertEntity returns a positive value.
            return _platFormService.InsertEntity(_platform) > 0;
        }

        /// <summary>
        /// 起初平台企注册到信任中心启用状态
        /// </summary>
        /// <param name="_platFormDTO"></param>
        /// <returns></returns>
        public bool UpdateLocalToTrustCenter(VALRELIO.Services.TrustManagement.DistributedServices.DTO.PlatformDTO _platFormDTO)
        {
            IPlatformService _platFormService =
                 ServiceFactory.GetService<IPlatformService>();

            Platform _platform = new Platform();

            _platform.PlatformCode = _platFormDTO.PlatformCode;
            _platform.PlatformName = _platFormDTO.PlatformName;
            _platform.PlatformInternet = _platFormDTO.PlatformInternet;
            _platform.PlatformIntranet = _platFormDTO.PlatformIntranet;
            _platform.TrustCenterWebSite = _platFormDTO.TrustCenterWebSite;
            // The value ExistByPlatformCode returns for this code becomes the PlatformID that
            // tells SaveChanges which row to update. Only that ID and the five copied fields are
            // set on this fresh entity; IsTrustCenter, IsLocal and PlatformkeyID are left at their
            // defaults.
            _platform.PlatformID = _platFormService.ExistByPlatformCode(_platform.PlatformCode);

            return _platFormService.SaveChanges(_platform) > 0;
        }

        /// <summary>
        /// 同意注册平台信任信任中心
        /// </summary>
        /// <param name="_platformCode"></param>
        /// <returns></returns>
        public bool JoinTrustCenter(string _platformCode)
        {
            IPlatformService _platFormService =
                         ServiceFactory.GetService<IPlatformService>();

            // A partial entity with only the looked-up ID, the code and IsAgree set to true is
            // passed to SaveChanges, so the agreement is recorded on the row found by code.
            Platform _platform = new Platform();
            _platform.PlatformCode = _platformCode;
            _platform.PlatformID = _platFormService.ExistByPlatformCode(_platformCode);
            _platform.IsAgree = true;

            return _platFormService.SaveChanges(_platform) > 0;
        }

        /// <summary>
        /// 获取所有平台
        /// </summary>
        /// <param name="currentPlatformCode"></param>
        /// <returns></returns>
        public IEnumerable<PlatformDTO> GetAllPlatform(string currentPlatformCode)
        {
            // Because the method uses yield return, it runs lazily. The lookup and query happen
            // only when the caller enumerates the result, and they run again on each enumeration.
            var _platFormService =
                       ServiceFactory.GetService<IPlatformService>();
            // SyncPlatformCriteria builds its filter from currentPlatformCode, and that filter
            // decides which platforms are returned.
            SyncPlatformCriteria _criteria = new SyncPlatformCriteria(currentPlatformCode);

            var list = _platFormService.GetEntityList(_criteria.GetCriteria());
            foreach (var info in list) {

                // Only the code, addresses, name and trust-center site are sent. PlatformID,
                // IsTrustCenter, PlatformkeyID and RelationPlatforms keep their defaults.
                PlatformDTO _platFormDTO = new PlatformDTO();
                _platFormDTO.PlatformCode = info.PlatformCode;
                _platFormDTO.PlatformInternet = info.PlatformInternet;
                _platFormDTO.PlatformIntranet = info.PlatformIntranet;
                _platFormDTO.PlatformName = info.PlatformName;
                _platFormDTO.TrustCenterWebSite = info.TrustCenterWebSite;

                yield return _platFormDTO;
            }
        }

        /// <summary>
        /// 接受平台信任关系注册
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        public bool AcceptTrustRequest(string requestPlatCode, string replayPlatCode)
        {
            IPlatformRelationService _platFormRelationService =
                       ServiceFactory.GetService<IPlatformRelationService>();
            PlatformRelation _platFormRelation = new PlatformRelation();

            _platFormRelation.ReplayPlat = replayPlatCode;
            _platFormRelation.RequesterPlat = requestPlatCode;
            // Every new relation starts in RequestDeal, and ChangeLocalRelationState later moves
            // it to RelationedState. No check for an existing requester/replier pair is made
            // before inserting.
            _platFormRelation.RelationState = (int)PlatformRelationState.RequestDeal;
            _platFormRelation.CreateTime = DateTime.Now;


            return _platFormRelationService.InsertEntity(_platFormRelation) > 0;
        }

        /// <summary>
        /// 申请、应答平台受信任状态注册到信任中心+请求方本地
        /// 如果本地为信任中心更新本地关系
        /// 如果本地不是信任中心通知信任中心更新
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        public bool TrustCenterRegistRelation(string requestPlatCode, string replayPlatCode)
        {
            IPlatformService _platFormService =
                     ServiceFactory.GetService<IPlatformService>();
            bool flag;
            // The relation is always recorded locally first. This local result is returned only
            // when no forwarding happens. The condition below reads the replying platform; if no
            // platform has that code, reading IsTrustCenter on the lookup result throws.
            flag = this.AcceptTrustRequest(requestPlatCode, replayPlatCode);
            //判断自己是不是没有信任中心
            if (!_platFormService.GetEntityByPlatformCode(replayPlatCode).IsTrustCenter)
            {

                //读取SVCUtil生成的类
                LocalPlatformService.PlatformContractClient client = new LocalPlatformService.PlatformContractClient(
                    new System.ServiceModel.BasicHttpBinding(),
                    new System.ServiceModel.EndpointAddress(_platFormService.GetEntityByPlatformCode(replayPlatCode).PlatformInternet + _platFormServiceUrl)
                    );

                // When the replying platform is not a trust center, the same AcceptTrustRequest is
                // sent over BasicHttpBinding to that platform's PlatformInternet address followed
                // by the relative service path, so the replier stores the relation too. The remote
                // result then replaces the local one.
                flag = client.AcceptTrustRequest(requestPlatCode, replayPlatCode);
            }

            return flag;
        }

        /// <summary>
        /// 更新平台关系状态
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        public bool ChangeLocalRelationState(string requestPlatCode, string replayPlatCode)
        {
            // Relations are looked up by the requester/replier pair, and only the first match is
            // updated. If nothing matches, indexing the empty list throws instead of returning
            // false.
            RequestReplyCodeCriteria _plateformRelationCriteria = new RequestReplyCodeCriteria(requestPlatCode, replayPlatCode);
            IPlatformRelationService _platformRelationService = ServiceFactory.GetService<IPlatformRelationService>();
            IList<PlatformRelation> _plateformRelationLists = _platformRelationService.GetEntityList(_plateformRelationCriteria.GetCriteria());

            // This fresh entity carries only the ID of the match and the new RelationedState,
            // which is all SaveChanges receives.
            PlatformRelation _PlateformRelation = new PlatformRelation();
            _PlateformRelation.ID = _plateformRelationLists[0].ID;
            _PlateformRelation.RelationState = (int)PlatformRelationState.RelationedState;

            return _platformRelationService.SaveChanges(_PlateformRelation) > 0;
        }

        /// <summary>
        /// 申请、应答平台受信任状态改变注册到信任中心+请求方本地
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        public bool ChangeTrustCenterRelationState(string requestPlatCode, string replayPlatCode)
        {
            IPlatformService _platFormService =
                    ServiceFactory.GetService<IPlatformService>();
            bool flag;
            // The local update runs first. The forwarding test below checks the requesting
            // platform, whereas TrustCenterRegistRelation checks the replying one.
            flag = this.ChangeLocalRelationState(requestPlatCode, replayPlatCode);
            //判断自己是否有信任中心
            if (!_platFormService.GetEntityByPlatformCode(requestPlatCode).IsTrustCenter)
            {
                // When the requester is not a trust center, ChangeLocalRelationState is sent to
                // the requester's own service so its copy of the relation also becomes
                // RelationedState. That remote result is returned instead of the local one.
                LocalPlatformService.PlatformContractClient client = new LocalPlatformService.PlatformContractClient(
                   new System.ServiceModel.BasicHttpBinding(),
                   new System.ServiceModel.EndpointAddress(_platFormService.GetEntityByPlatformCode(requestPlatCode).PlatformInternet + _platFormServiceUrl)
                   );

                flag = client.ChangeLocalRelationState(requestPlatCode, replayPlatCode);
            }

            return flag;
        }

        /// <summary>
        /// 解除平台关系
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        public bool RelieveTrust(string requestCode, string replayPlatCode)
        {
            

            // Only the first relation matching the pair is deleted. If none matches, indexing the
            // empty list throws.
            RequestReplyCodeCriteria _plateformRelationCriteria = new RequestReplyCodeCriteria(requestCode, replayPlatCode);
            IPlatformRelationService _platformRelationService = ServiceFactory.GetService<IPlatformRelationService>();
            //获取平台（请求、应答平台）关系列表
            IList<PlatformRelation> _plateformRelationLists = _platformRelationService.GetEntityList(_plateformRelationCriteria.GetCriteria());
           //删除关系
            return _platformRelationService.DeleteEntity(_plateformRelationLists[0].ID) > 0;
        }

        /// <summary>
        /// 解除平台
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        public bool RelievePlatform(string platformCode)
        {
            // A missing platform code is handled here: the result stays false when the lookup
            // returns null.
            bool relieveFlag = false;
            IPlatformService _platformService = ServiceFactory.GetService<IPlatformService>();
            Platform _currentPlatform = _platformService.GetEntityByPlatformCode(platformCode);
            if (_currentPlatform != null)
            {
                // Only the platform row is deleted; this method leaves relations that name its
                // code untouched.
                relieveFlag = _platformService.DeleteEntity(_currentPlatform.PlatformID) > 0;
            }
            return relieveFlag;
        }
    }
}
