/*
 * Casio scanner option enums; each is marked Serializable, tagged with ExtendXmlType naming its
 * own type, and numbered implicitly from 0 in declaration order.
 */
using System;

namespace Symbology_Shared.Casio
{
    [Serializable]
    [ExtendXmlType(typeof(ResultTypes))]
    public enum ResultTypes
    {
        UserMessage,
        KeyboardEvent,
        Clipboard,
        IntentBroadcast
    };

    [Serializable]
    [ExtendXmlType(typeof(AusiProps))]
    public enum AusiProps
    {
        BarOutput,
        NumericNTable,
        AlphanumericCTable,
        ComboNAndCTables
    };

    [Serializable]
    [ExtendXmlType(typeof(SecurityLevels))]
    public enum SecurityLevels
    {
        Level0,
        Level1,
        Level2,
        Level3
    };

    [Serializable]
    [ExtendXmlType(typeof(TriggerModes))]
    public enum TriggerModes
    {
        None,
        Continuous,
        MultiStep,
        Package
    };

    [Serializable]
    [ExtendXmlType(typeof(Inverse1DModes))]
    public enum Inverse1DModes
    {
        RegularTypeOnly,
        InverseTypeOnly,
        InverseAutoDetect
    };

    /// <summary>
    /// Values run 0 to 4, and TabAndLF is its own member: Tab | LF is 2 | 3, which gives 3, LF.
    /// </summary>
    [Serializable]
    [ExtendXmlType(typeof(Terminators))]
    public enum Terminators
    {
        None,
        Space,
        Tab,
        LF,
        TabAndLF
    }

    /// <summary>
    /// Thirty-one members in ASCII control-code order for codes 1 to 31, so each value is one below
    /// its code: GS is 28, while the ASCII GS character is 29.
    /// </summary>
    [Serializable]
    [ExtendXmlType(typeof(GroupSeparator))]
    public enum GroupSeparator
    {
        SOH,
        STX,
        EXT,
        EOT,
        ENQ,
        ACK,
        BEL,
        BS,
        HT,
        LF,
        VT,
        FF,
        CR,
        SO,
        SI,
        DLE,
        DC1,
        DC2,
        DC3,
        DC4,
        NAK,
        SYN,
        ETB,
        CAN,
        EM,
        SUB,
        ESC,
        FS,
        GS,
        RS,
        US
    };
}
