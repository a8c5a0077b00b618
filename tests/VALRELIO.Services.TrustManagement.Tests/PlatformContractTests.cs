/*
 * Calls the internal contract directly, in process, and checks its effects through the registered
 * services. Each test (xUnit makes a new instance per test) writes a fresh temporary file with TC
 * as the local trust center, P1 agreed, P2 not agreed and one pending P1→TC relation, then
 * registers services over it through Program.JoinServices. The stored addresses point at ports no
 * host here listens on.
 */
using System.Linq;
using Xunit;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.DistributedServices;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;
using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Services.TrustManagement.Services;

namespace VALRELIO.Services.TrustManagement.Tests
{
    /// <summary>
    /// IPlatformContract 的各项工作，在测试写的数据上
    /// </summary>
    public class PlatformContractTests
    {
        private readonly string _dataPath;
        private readonly PlatformContract _contract = new PlatformContract();

        public PlatformContractTests()
        {
            _dataPath = TestData.Write(
                new[]
                {
                    TestData.Platform(1, "TC", "http://127.0.0.1:1", isTrustCenter: true, isLocal: true),
                    TestData.Platform(2, "P1", "http://127.0.0.1:2"),
                    TestData.Platform(3, "P2", "http://127.0.0.1:3", isAgree: false)
                },
                TestData.Relation(1, "P1", "TC", PlatformRelationState.RequestDeal));
            Program.JoinServices(_dataPath);
        }

        /// <summary>
        /// Both helpers fetch the service on each call, so they read from whatever JoinServices
        /// registered last, which ChangesAreReadBackFromTheDataFile relies on.
        /// </summary>
        private static Platform Stored(string code)
        {
            return ServiceFactory.GetService<IPlatformService>().GetEntityByPlatformCode(code);
        }

        private static PlatformRelation[] Relations(string requester, string replier)
        {
            return ServiceFactory.GetService<IPlatformRelationService>()
                .GetEntityList(r => r.RequesterPlat == requester && r.ReplayPlat == replier).ToArray();
        }

        [Fact]
        public void RegistToTrustCenterStoresTheRegisteredPlatform()
        {
            Assert.True(_contract.RegistToTrustCenter(new PlatformDTO { PlatformCode = "P3", PlatformName = "P3 name", IsTrustCenter = true, PlatformkeyID = 7 }));

            Platform _platform = Stored("P3");
            // The fixture holds IDs 1 to 3 and the DTO gives none, so the new platform is expected
            // to get 4.
            Assert.Equal(4, _platform.PlatformID);
            Assert.Equal("P3 name", _platform.PlatformName);
            Assert.Equal(7, _platform.PlatformkeyID);
            // The DTO says IsTrustCenter is true, yet the stored platform is expected not to be a
            // trust center.
            Assert.False(_platform.IsTrustCenter);
            Assert.False(_platform.IsLocal);
        }

        [Fact]
        public void UpdateLocalToTrustCenterChangesNameAndAddressesByCode()
        {
            Assert.True(_contract.UpdateLocalToTrustCenter(new PlatformDTO { PlatformCode = "P1", PlatformName = "new name", PlatformInternet = "http://127.0.0.1:4" }));

            Platform _platform = Stored("P1");
            // The platform is found by its code and keeps its ID of 2.
            Assert.Equal(2, _platform.PlatformID);
            Assert.Equal("new name", _platform.PlatformName);
            Assert.Equal("http://127.0.0.1:4", _platform.PlatformInternet);
        }

        [Fact]
        public void JoinTrustCenterAgreesAndKeepsTheOtherFields()
        {
            Assert.True(_contract.JoinTrustCenter("P2"));

            Platform _platform = Stored("P2");
            Assert.True(_platform.IsAgree);
            // P2 starts with IsAgree false; the name and address checks show that agreeing leaves
            // the other fields as they were.
            Assert.Equal("P2 name", _platform.PlatformName);
            Assert.Equal("http://127.0.0.1:3", _platform.PlatformInternet);
        }

        [Fact]
        public void GetAllPlatformGivesTheAgreedPlatformsButTheCaller()
        {
            // P2 is left out for not being agreed and P1 for being the caller, so only TC remains.
            Assert.Equal(new[] { "TC" }, _contract.GetAllPlatform("P1").Select(p => p.PlatformCode).ToArray());
        }

        [Fact]
        public void AcceptTrustRequestRecordsARequestDeal()
        {
            Assert.True(_contract.AcceptTrustRequest("P1", "P2"));

            // Single also checks that exactly one P1→P2 relation was added.
            Assert.Equal((int)PlatformRelationState.RequestDeal, Relations("P1", "P2").Single().RelationState);
        }

        [Fact]
        public void TrustCenterRelationCallsStayLocalWhenTheOtherPlatformIsTheTrustCenter()
        {
            _contract.AcceptTrustRequest("TC", "P2");

            // With TC local and the trust center, the expected effects land in this one file:
            // P2→TC is added as pending, and TC→P2, recorded just above, becomes established.
            Assert.True(_contract.TrustCenterRegistRelation("P2", "TC"));
            Assert.True(_contract.ChangeTrustCenterRelationState("TC", "P2"));

            Assert.Equal((int)PlatformRelationState.RequestDeal, Relations("P2", "TC").Single().RelationState);
            Assert.Equal((int)PlatformRelationState.RelationedState, Relations("TC", "P2").Single().RelationState);
        }

        [Fact]
        public void ChangeLocalRelationStateEstablishesAndKeepsTheCodes()
        {
            Assert.True(_contract.ChangeLocalRelationState("P1", "TC"));

            // Single checks that no second P1→TC relation appears.
            PlatformRelation _relation = Relations("P1", "TC").Single();
            Assert.Equal((int)PlatformRelationState.RelationedState, _relation.RelationState);
        }

        [Fact]
        public void RelieveTrustRemovesTheRelation()
        {
            Assert.True(_contract.RelieveTrust("P1", "TC"));

            Assert.Empty(Relations("P1", "TC"));
        }

        [Fact]
        public void RelievePlatformRemovesThePlatform()
        {
            Assert.True(_contract.RelievePlatform("P2"));

            Assert.Null(Stored("P2"));
        }

        [Fact]
        public void AnUnknownCodeOrIdGivesFalse()
        {
            Assert.False(_contract.UpdateLocalToTrustCenter(new PlatformDTO { PlatformCode = "none", PlatformName = "x" }));
            Assert.False(_contract.JoinTrustCenter("none"));
            Assert.False(_contract.RelievePlatform("none"));
            // No relation has ID 99, so nothing is deleted and the count is 0.
            Assert.Equal(0, ServiceFactory.GetService<IPlatformRelationService>().DeleteEntity(99));
            Assert.Null(Stored("none"));
        }

        [Fact]
        public void ChangesAreReadBackFromTheDataFile()
        {
            _contract.RegistToTrustCenter(new PlatformDTO { PlatformCode = "P3" });
            _contract.JoinTrustCenter("P3");
            _contract.AcceptTrustRequest("P3", "TC");
            _contract.RelievePlatform("P1");

            // Registering again builds new services over a new store on the same file, so the
            // checks below see what was written to disk.
            Program.JoinServices(_dataPath);

            // Each check pairs with one call above: the join of P3, the removal of P1 and the
            // P3→TC request.
            Assert.True(Stored("P3").IsAgree);
            Assert.Null(Stored("P1"));
            Assert.Single(Relations("P3", "TC"));
        }
    }
}
