/*
 * Builds the court layout sent to clients for one CourtTypeDto. The constructor stores the type,
 * then a switch runs one of three private builders that fill in the display name, court size,
 * basket position and the colour for each shooting area. All three layouts use the same basket
 * position and list the same thirteen CourtAreaDto areas in the same order, each with one
 * six-digit hex colour string without a leading hash. ShootingZoneViewModel pairs an area with its
 * colours and exposes the area's enum name as its serialized name.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.CourtConfiguration;

[DataContract]
public class CourtConfigurationViewModel
{
    /// <summary>
    /// Every property is filled before the constructor returns, because each accepted court type
    /// runs a builder that sets all of them. There is no parameterless constructor, so instances
    /// are only made from a court type.
    /// </summary>
    public CourtConfigurationViewModel(CourtTypeDto courtTypeDto)
    {
        // CourtType is set ahead of the switch, so it always echoes the argument, including for
        // the two ALTAVAN variants whose other data is identical.
        CourtType = courtTypeDto;

        switch (courtTypeDto)
        {
            case CourtTypeDto.FibaDefault:
                ConstructFiba();
                break;
            case CourtTypeDto.AltavanDefault:
                ConstructAltavanDefault();
                break;
            case CourtTypeDto.Altavan3PtLineExtended:
                ConstructAltavan3PtLineExtended();
                break;
            default:
                // Any other enum value, including an integer cast to CourtTypeDto that names no
                // member, ends construction with ArgumentOutOfRangeException carrying that value.
                // Adding a court type means adding a case and a builder here.
                throw new ArgumentOutOfRangeException(nameof(courtTypeDto), courtTypeDto, null);
        }
    }

    private void ConstructFiba()
    {
        Name = "FIBA Court";
        // Width 15 by length 28 matches the 15 by 28 metre FIBA court, the same unit the ALTAVAN
        // comment uses.
        Width = 15;
        Length = 28;
        // The basket coordinates are identical in all three layouts, so they do not change with
        // the ALTAVAN court's larger width and length.
        BasketX = 6;
        BasketY = 50;
        // There is one zone per area, thirteen in all, running from UnderBasket out to BackCourt.
        // Each Colors array holds a single entry here, although the type allows several.
        ShootingZones = new[]
        {
            new ShootingZoneViewModel { Area = CourtAreaDto.UnderBasket, Colors = new[] { "c83638" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InThePaint, Colors = new[] { "fe6700" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRightWing, Colors = new[] { "7f8003" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRight, Colors = new[] { "078002" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideCenter, Colors = new[] { "0cff00" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeft, Colors = new[] { "1600ff" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeftWing, Colors = new[] { "810081" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRightWing, Colors = new[] { "ffff01" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRight, Colors = new[] { "008180" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideCenter, Colors = new[] { "00ffff" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeft, Colors = new[] { "000082" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeftWing, Colors = new[] { "fd05ff" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.BackCourt, Colors = new[] { "ffcc06" } }
        };
    }

    private void ConstructAltavanDefault()
    {
        Name = "ALTAVAN Court";
        // 15.24 by 28.6512 metres is the 50 by 94 foot ALTAVAN court.
        Width = 15.24;
        Length = 28.6512;
        BasketX = 6;
        BasketY = 50;

        // These are the same thirteen areas in the same order as the FIBA layout, each with a
        // different colour.
        ShootingZones = new[]
        {
            new ShootingZoneViewModel { Area = CourtAreaDto.UnderBasket, Colors = new[] { "c93838" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InThePaint, Colors = new[] { "f26922" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRightWing, Colors = new[] { "7f8234" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRight, Colors = new[] { "138140" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideCenter, Colors = new[] { "6bbe45" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeft, Colors = new[] { "3c53a4" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeftWing, Colors = new[] { "7e277e" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRightWing, Colors = new[] { "f6eb16" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRight, Colors = new[] { "028180" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideCenter, Colors = new[] { "70cddd" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeft, Colors = new[] { "282b75" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeftWing, Colors = new[] { "b8539f" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.BackCourt, Colors = new[] { "ffcd0a" } }
        };
    }

    private void ConstructAltavan3PtLineExtended()
    {
        Name = "ALTAVAN Court (3Pt Line Extended)";
        Width = 15.24;
        Length = 28.6512;
        BasketX = 6;
        BasketY = 50;

        // Dimensions and colours are identical to the default ALTAVAN layout; only Name and CourtType
        // tell them apart.
        ShootingZones = new[]
        {
            new ShootingZoneViewModel { Area = CourtAreaDto.UnderBasket, Colors = new[] { "c93838" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InThePaint, Colors = new[] { "f26922" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRightWing, Colors = new[] { "7f8234" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideRight, Colors = new[] { "138140" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideCenter, Colors = new[] { "6bbe45" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeft, Colors = new[] { "3c53a4" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.InsideLeftWing, Colors = new[] { "7e277e" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRightWing, Colors = new[] { "f6eb16" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideRight, Colors = new[] { "028180" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideCenter, Colors = new[] { "70cddd" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeft, Colors = new[] { "282b75" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.OutsideLeftWing, Colors = new[] { "b8539f" } },
            new ShootingZoneViewModel { Area = CourtAreaDto.BackCourt, Colors = new[] { "ffcd0a" } }
        };
    }

    /// <summary>
    /// The builder assigns a fixed English string here; it is not derived from CourtType.
    /// </summary>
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
    /// The array is serialized in builder order, so clients receive the zones in the order each
    /// builder lists them.
    /// </summary>
    [DataMember(Name = "shootingZones", IsRequired = true)]
    public ShootingZoneViewModel[] ShootingZones { get; set; }

    [DataMember(Name = "courtType", IsRequired = true)]
    public CourtTypeDto CourtType { get; set; }
}

/// <summary>
/// One shooting area with the colours to draw it in. Area is the only input, and Name follows from
/// it.
/// </summary>
[DataContract]
public class ShootingZoneViewModel
{
    [DataMember(Name = "area", IsRequired = true)]
    public CourtAreaDto Area { get; set; }

    /// <summary>
    /// Name is computed from Area on every read, so the serialized name is the enum member's
    /// identifier, for example InThePaint for CourtAreaDto.InThePaint, and it cannot be set
    /// separately.
    /// </summary>
    [DataMember(Name = "name", IsRequired = true)]
    public string Name => Area.ToString();

    /// <summary>
    /// These are hex colour strings as the builders give them, six digits with no leading hash. The
    /// array is never null for zones created by CourtConfigurationViewModel.
    /// </summary>
    [DataMember(Name = "colors", IsRequired = true)]
    public string[] Colors { get; set; }
}
