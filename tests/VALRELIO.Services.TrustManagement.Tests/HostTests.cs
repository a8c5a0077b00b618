/*
 * Starts two real host processes under mono, trust center TC and platform P, each on a free
 * loopback port with its own data file marking itself local, and drives them through WCF clients
 * over HTTP. Calls made on one host are checked in the other's data file, read straight from disk.
 * Dispose kills both, as a host never exits on its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Xunit;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.DistributedServices;
using VALRELIO.Services.TrustManagement.DistributedServices.LocalPlatformService;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Tests
{
    /// <summary>
    /// 宿主与平台间经 HTTP 转发的调用：两个宿主进程，信任中心 TC 与平台 P
    /// </summary>
    public class HostTests : IDisposable
    {
        private readonly List<Process> _hosts = new List<Process>();

        public void Dispose()
        {
            _hosts.ForEach(h => h.Kill());
        }

        private static string FreeAddress()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system pick a free port; the listener is stopped so the host can
            // bind it.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        private void StartHost(string address, string dataPath)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALRELIO.Services.TrustManagement.exe");
            // Paths are quoted in case they hold spaces; standard output is redirected so the
            // ready lines can be read.
            Process host = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + address + " \"" + dataPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _hosts.Add(host);
            // Each host prints one line per endpoint once it is open, so two reads wait until both
            // endpoints accept calls; if the process exits first, ReadLine gives null and the
            // assertion fails.
            Assert.StartsWith("Listening", host.StandardOutput.ReadLine());
            Assert.StartsWith("Listening", host.StandardOutput.ReadLine());
        }

        private static int[] States(string dataPath, string requester, string replier)
        {
            // A new store reads the file as the host process last saved it; every matching
            // relation's state is returned, so a duplicate would show as an extra entry.
            return new XmlEntityStore(dataPath).Load<PlatformRelation>()
                .Where(r => r.RequesterPlat == requester && r.ReplayPlat == replier)
                .Select(r => r.RelationState).ToArray();
        }

        [Fact]
        public void TrustCallsArePassedOnToTheOtherPlatformsHost()
        {
            string tcAddress = FreeAddress();
            string pAddress = FreeAddress();
            string tcData = TestData.Write(new[] { TestData.Platform(1, "TC", tcAddress, isTrustCenter: true, isLocal: true), TestData.Platform(2, "P", pAddress) });
            string pData = TestData.Write(new[] { TestData.Platform(1, "TC", tcAddress, isTrustCenter: true), TestData.Platform(2, "P", pAddress, isLocal: true) });
            StartHost(tcAddress, tcData);
            StartHost(pAddress, pData);
            string internalService = "/WebService/Trust/PlatformInternalService.svc";
            PlatformContractClient trustCenter = new PlatformContractClient(new BasicHttpBinding(), new EndpointAddress(tcAddress + internalService));
            PlatformContractClient platform = new PlatformContractClient(new BasicHttpBinding(), new EndpointAddress(pAddress + internalService));

            Assert.True(trustCenter.TrustCenterRegistRelation("TC", "P"));
            Assert.Equal(new[] { (int)PlatformRelationState.RequestDeal }, States(tcData, "TC", "P"));
            // P's file is written only by P's process, so this pending relation there shows the
            // call reached P over HTTP.
            Assert.Equal(new[] { (int)PlatformRelationState.RequestDeal }, States(pData, "TC", "P"));

            //P 在本地记下自己的申请，再由信任中心登记并建立关系
            Assert.True(platform.AcceptTrustRequest("P", "TC"));
            Assert.True(trustCenter.TrustCenterRegistRelation("P", "TC"));
            Assert.True(trustCenter.ChangeTrustCenterRelationState("P", "TC"));
            Assert.Equal(new[] { (int)PlatformRelationState.RelationedState }, States(tcData, "P", "TC"));

            IPlatformExternalContract external = new ChannelFactory<IPlatformExternalContract>(
                new BasicHttpBinding(), new EndpointAddress(pAddress + "/WebService/Trust/PlatformExternalService.svc")).CreateChannel();
            // P's external service is expected to list TC, the other side of the established
            // relation, as its only related platform.
            Assert.Equal(new[] { "TC" }, external.GetLocalPlatform().RelationPlatforms.Select(p => p.PlatformCode).ToArray());
        }
    }
}
