using System.Xml.Serialization;

namespace Symbology_Shared.Seuic
{
    /// <summary>
    /// Aimer and illumination combination, after the view model's AimerIlluminationCombo. The code
    /// uses it only by index and names no member; the members are a plain list.
    /// </summary>
    public enum LightingCombos
    {
        AimerAndIllumination,
        AimerOnly,
        IlluminationOnly,
        None
    }

    /// <summary>
    /// Exposure mode. The code uses it only by index and names no member; the members are a plain
    /// list.
    /// </summary>
    public enum ExposureModes
    {
        Auto,
        Fixed
    }

    /// <summary>
    /// UPC preamble. The code uses it only by index; the members follow Bluebird's PreambleEnum.
    /// </summary>
    [XmlType("SeuicPreamble")]
    public enum Preamble
    {
        NoPreamble,
        CharacterOnly,
        CharacterAndCountry
    }
}
