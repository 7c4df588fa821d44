/*
 * Describes a court layout for the client through data-contract members with camelCase names: its
 * size, basket position, the colour lists of each area, per-zone shooting colours and four overlay
 * images. ConstructDefault fills every member with fixed values.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.CourtConfiguration
{
    /// <summary>
    /// Every member is IsRequired, so DataContractSerializer fails to deserialize a payload that
    /// lacks any one of them.
    /// </summary>
    [DataContract]
    public class CourtConfigurationViewModel
    {
        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "width", IsRequired = true)]
        public double Width { get; set; }

        [DataMember(Name = "length", IsRequired = true)]
        public double Length { get; set; }

        [DataMember(Name = "basketX", IsRequired = true)]
        public double BasketX { get; set; }

        [DataMember(Name = "basketY", IsRequired = true)]
        public double BasketY { get; set; }

        /// <summary>
        /// Colours here and in the other arrays are six-digit hex strings with no leading '#'.
        /// </summary>
        [DataMember(Name = "paintAreaColors", IsRequired = true)]
        public string[] PaintAreaColors { get; set; }

        /// <summary>
        /// This is the only area list with two colours; the others have one.
        /// </summary>
        [DataMember(Name = "twoPointAreaColors", IsRequired = true)]
        public string[] TwoPointAreaColors { get; set; }

        [DataMember(Name = "threePointAreaColors", IsRequired = true)]
        public string[] ThreePointAreaColors { get; set; }

        /// <summary>
        /// One entry per court area, each tying a CourtAreaDto to its colours.
        /// </summary>
        [DataMember(Name = "shootingZones", IsRequired = true)]
        public ShootingZoneViewModel[] ShootingZones { get; set; }

        [DataMember(Name = "defaultCourtOverlay", IsRequired = true)]
        public string DefaultCourtOverlay { get; set; }

        [DataMember(Name = "testModeCourtOverlay", IsRequired = true)]
        public string TestModeCourtOverlay { get; set; }

        [DataMember(Name = "detailedZonesCourtOverlay", IsRequired = true)]
        public string DetailedZonesCourtOverlay { get; set; }

        [DataMember(Name = "courtConfigurationOverlay", IsRequired = true)]
        public string CourtConfigurationOverlay { get; set; }

        /// <summary>
        /// Returns a fresh instance with new arrays on every call, so a caller may change its copy
        /// without affecting anyone else's.
        /// </summary>
        public static CourtConfigurationViewModel ConstructDefault()
        {
            // The numeric sizes and basket coordinates are literals with no unit stated here;
            // change them together with the overlay images that are drawn against them.
            var courtConfigurationViewModel = new CourtConfigurationViewModel()
            {
                Name = "ALTAVEL Court",
                Width = 15.0,
                Length = 28.0,
                BasketX = 6.0,
                BasketY = 50.0,
                PaintAreaColors = new [] {"1b3bb6"},
                TwoPointAreaColors = new string[]{"c80e15", "1b3bb6"},
                ThreePointAreaColors = new string[]{"52b603"},
                ShootingZones = new[]
                {
                    new ShootingZoneViewModel()
                    {
                        // Thirteen zones follow, from UnderBasket to BackCourt, each listing
                        // exactly one colour.
                        Area = CourtAreaDto.UnderBasket,
                        Colors = new[] { "c83638" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InThePaint,
                        Colors = new[] { "fe6700" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InsideRightWing,
                        Colors = new[] { "7f8003" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InsideRight,
                        Colors = new[] { "078002" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InsideCenter,
                        Colors = new[] { "0cff00" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InsideLeft,
                        Colors = new[] { "1600ff" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.InsideLeftWing,
                        Colors = new[] { "810081" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.OutsideRightWing,
                        Colors = new[] { "ffff01" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.OutsideRight,
                        Colors = new[] { "008180" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.OutsideCenter,
                        Colors = new[] { "00ffff" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.OutsideLeft,
                        Colors = new[] { "000082" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.OutsideLeftWing,
                        Colors = new[] { "fd05ff" }
                    },
                    new ShootingZoneViewModel()
                    {
                        Area = CourtAreaDto.BackCourt,
                        Colors = new [] { "ffcc06" }
                    },
                },
                DefaultCourtOverlay = CourtImages.CourtDefaultImage,
                CourtConfigurationOverlay = CourtImages.CourtActionAreaImage,
                DetailedZonesCourtOverlay = CourtImages.CourtZoneAdvancedImage,
                TestModeCourtOverlay = CourtImages.CourtTestModeImage
            };

            // The four overlays come from static CourtImages members and are set by property name,
            // not in declaration order.
            return courtConfigurationViewModel;
        }
    }
}
