/*
 * Tests the external contract in process over a fixture where TC is the local trust center, P1→TC
 * and TC→P2 are established, TC→P3 is pending, and P1→P3 is established but does not involve TC; a
 * new file is written and registered for each test instance.
 */
using System.Linq;
using Xunit;
using VALRELIO.Services.TrustManagement.DistributedServices;
using VALRELIO.Services.TrustManagement.DistributedServices.DTO;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Tests
{
    /// <summary>
    /// IPlatformExternalContract 的各项工作
    /// </summary>
    public class PlatformExternalContractTests
    {
        private readonly PlatformExternalContract _contract = new PlatformExternalContract();

        public PlatformExternalContractTests()
        {
            Program.JoinServices(TestData.Write(
                new[]
                {
                    TestData.Platform(1, "TC", "http://127.0.0.1:1", isTrustCenter: true, isLocal: true),
                    TestData.Platform(2, "P1", "http://127.0.0.1:2"),
                    TestData.Platform(3, "P2", "http://127.0.0.1:3"),
                    TestData.Platform(4, "P3", "http://127.0.0.1:4")
                },
                TestData.Relation(1, "P1", "TC", PlatformRelationState.RelationedState),
                TestData.Relation(2, "TC", "P2", PlatformRelationState.RelationedState),
                TestData.Relation(3, "TC", "P3", PlatformRelationState.RequestDeal),
                TestData.Relation(4, "P1", "P3", PlatformRelationState.RelationedState)));
        }

        [Fact]
        public void GetLocalPlatformListsTheEstablishedRelationsOnEitherSide()
        {
            PlatformDTO _platform = _contract.GetLocalPlatform();

            Assert.Equal("TC", _platform.PlatformCode);
            Assert.True(_platform.IsTrustCenter);
            // Only P1 and P2 are expected: TC→P3 is still pending and P1→P3 does not touch TC; the
            // expected order matches the relation IDs.
            Assert.Equal(new[] { "P1", "P2" }, _platform.RelationPlatforms.Select(p => p.PlatformCode).ToArray());
            Assert.Equal("http://127.0.0.1:2", _platform.RelationPlatforms[0].PlatformInternet);
        }

        [Fact]
        public void GetPlatformByCodeGivesThatPlatform()
        {
            PlatformDTO _platform = _contract.GetPlatformByCode("P2");

            // The name comes from TestData, which names each platform by its code plus " name".
            Assert.Equal("P2 name", _platform.PlatformName);
            Assert.Equal("http://127.0.0.1:3", _platform.PlatformInternet);
        }
    }
}
