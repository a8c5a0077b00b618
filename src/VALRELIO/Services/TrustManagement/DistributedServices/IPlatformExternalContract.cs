/*
 * Declares the read operations other platforms call: one returns this installation's local
 * platform with the platforms it trusts, and one returns a single platform's details by code.
 */
using System.ServiceModel;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;

namespace VALRELIO.Services.TrustManagement.DistributedServices
{
    [ServiceContract(Name = "IPlatformExternalContract",
          Namespace = "VALRELIO.Services.TrustManagement.DistributedServices.IPlatformExternalContract")]
    public interface IPlatformExternalContract
    {
        /// <summary>
        /// 获取本地平台及其信任的平台
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PlatformDTO GetLocalPlatform();

        /// <summary>
        /// 得到平台数据
        /// </summary>
        /// <param name="platformCode"></param>
        /// <returns></returns>
        [OperationContract]
        PlatformDTO GetPlatformByCode(string platformCode);

    }
}
