using System.Collections.Generic;
using System.ServiceModel;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;

namespace VALRELIO.Services.TrustManagement.DistributedServices
{
    /// <summary>
    /// Name and Namespace are part of every SOAP Action
    /// ("&lt;Namespace&gt;/IPlatformContract/&lt;Operation&gt;") that
    /// LocalPlatformService.PlatformContractClient sends, so changing either, or renaming an
    /// operation, stops the generated client from reaching this service. The DTO's data contract
    /// name "Platform" must also stay, because the client's Platform class binds to that name.
    /// Parameter names are part of the message body as well, so renaming them also breaks existing
    /// callers.
    /// </summary>
    [ServiceContract(Name = "IPlatformContract",
    Namespace = "VALRELIO.Services.TrustManagement.DistributedServices.IPlatformContract")]
    public interface IPlatformContract
    {
       
        /// <summary>
        /// 注册平台基本信息到信任中心
        /// </summary>
        /// <param name="_platformDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool RegistToTrustCenter(PlatformDTO _platformDTO);


        /// <summary>
        /// 将本地注册信息同步到信任中心启用状态
        /// </summary>
        /// <param name="_platformDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateLocalToTrustCenter(PlatformDTO _platformDTO);

        /// <summary>
        /// 同意注册平台到信任中心
        /// </summary>
        /// <param name="_platformCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool JoinTrustCenter(string _platformCode);

        /// <summary>
        /// 获取平台数据
        /// </summary>
        /// <param name="currentPlatformCode"></param>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<PlatformDTO> GetAllPlatform(string  currentPlatformCode);


        /// <summary>
        /// 将平台信任关系同意注册到信任中
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool AcceptTrustRequest(string requestPlatCode, string replayPlatCode);

        
        /// <summary>
        /// 申请平台关系注册到信任中心并+请求方本地
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool TrustCenterRegistRelation(string requestPlatCode, string replayPlatCode);

        /// <summary>
        /// 应答平台关系注册到信任中心并将状态改为启用
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool ChangeLocalRelationState(string requestPlatCode, string replayPlatCode);

        /// <summary>
        /// 更改平台关系状态并+请求方本地
        /// </summary>
        /// <param name="requestPlatCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool ChangeTrustCenterRelationState(string requestPlatCode, string replayPlatCode);


       
        /// <summary>
        /// 解除平台关系
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="replayPlatCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool RelieveTrust(string requestCode, string replayPlatCode);


        /// <summary>
        /// 解除平台
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        [OperationContract]
        bool RelievePlatform(string platformCode);
    }
}
