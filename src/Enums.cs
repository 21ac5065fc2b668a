/*
 * Declares enumerations used as data-contract types. Each member is mapped to a short wire string
 * through EnumMember, so DataContractSerializer writes and reads that string instead of the member
 * name. No member has an explicit number, so every value is its position: Default is 0 and CodeN
 * is N in each enum. Default comes first everywhere, so default(T), and with it any unset field of
 * these types, equals Default. The same string can appear in more than one enum at different
 * numbers, so a wire string only has meaning against its own enum type.
 */
namespace DalraVel
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    /// <summary>
    /// Sets the contract name the serializer writes for this type in place of ResultCode. Values
    /// follow declaration order, so a member added anywhere but the end renumbers every later one.
    /// For example, a new entry before Code1 would turn Code1 from 1 into 2. The wire strings stay
    /// with their members, but any stored integer would then name a different member.
    /// </summary>
    [DataContract(Name = "VIS")]
    public enum ResultCode
    {
        /// <summary>
        /// Value 0, which a ResultCode holds until it is assigned. Its string is the same one used
        /// by Default in ten of the fourteen other enums here.
        /// </summary>
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "XS")]
        Code1,
        [EnumMember(Value = "AV")]
        Code2,
        [EnumMember(Value = "UV")]
        Code3,
        [EnumMember(Value = "YTI")]
        Code4,
        [EnumMember(Value = "VZE")]
        Code5,
        [EnumMember(Value = "UI")]
        Code6,
        [EnumMember(Value = "TI")]
        Code7,
        [EnumMember(Value = "ZAO")]
        Code8,
        [EnumMember(Value = "ST")]
        Code9,
        [EnumMember(Value = "EX")]
        Code10,
        [EnumMember(Value = "YOT")]
        Code11,
        [EnumMember(Value = "AAO")]
        Code12,
        [EnumMember(Value = "VAS")]
        Code13,
        [EnumMember(Value = "TXE")]
        Code14,
        [EnumMember(Value = "YES")]
        Code15,
        [EnumMember(Value = "AS")]
        Code16,
        [EnumMember(Value = "ZV")]
        Code17,
        [EnumMember(Value = "VW")]
        Code18,
        [EnumMember(Value = "VU")]
        Code19,
        [EnumMember(Value = "XU")]
        Code20,
        [EnumMember(Value = "OT")]
        Code21,
        [EnumMember(Value = "EIT")]
        Code22,
        [EnumMember(Value = "ZIT")]
        Code23,
        [EnumMember(Value = "SIT")]
        Code24,
        [EnumMember(Value = "UIT")]
        Code25,
        [EnumMember(Value = "OW")]
        Code26,
        [EnumMember(Value = "VZ")]
        Code27,
        [EnumMember(Value = "TEE")]
        Code28,
        [EnumMember(Value = "SEE")]
        Code29,
        [EnumMember(Value = "YO")]
        Code30,
        [EnumMember(Value = "WUE")]
        Code31,
        [EnumMember(Value = "ZUE")]
        Code32,
        [EnumMember(Value = "ATE")]
        Code33,
        [EnumMember(Value = "ITE")]
        Code34,
        [EnumMember(Value = "OSE")]
        Code35,
        [EnumMember(Value = "USE")]
        Code36,
        [EnumMember(Value = "SSE")]
        Code37,
        [EnumMember(Value = "WSE")]
        Code38,
        [EnumMember(Value = "VSE")]
        Code39,
        [EnumMember(Value = "XSE")]
        Code40,
        [EnumMember(Value = "AVE")]
        Code41,
        [EnumMember(Value = "EVE")]
        Code42,
        [EnumMember(Value = "EXS")]
        Code43,
        [EnumMember(Value = "TOT")]
        Code44,
        [EnumMember(Value = "IOT")]
        Code45,
        [EnumMember(Value = "OVE")]
        Code46,
        [EnumMember(Value = "TVE")]
        Code47,
        [EnumMember(Value = "OWE")]
        Code48,
        [EnumMember(Value = "EUS")]
        Code49,
        [EnumMember(Value = "YUS")]
        Code50,
        [EnumMember(Value = "AWE")]
        Code51,
        [EnumMember(Value = "EWE")]
        Code52,
        [EnumMember(Value = "TWE")]
        Code53,
        [EnumMember(Value = "XIO")]
        Code54,
        [EnumMember(Value = "OYU")]
        Code55,
        [EnumMember(Value = "UWE")]
        Code56,
        [EnumMember(Value = "EXE")]
        Code57,
        [EnumMember(Value = "VYE")]
        Code58,
        [EnumMember(Value = "TWS")]
        Code59,
        [EnumMember(Value = "VWS")]
        Code60,
        [EnumMember(Value = "WWS")]
        Code61,
        [EnumMember(Value = "EVS")]
        Code62,
        [EnumMember(Value = "TUI")]
        Code63,
        [EnumMember(Value = "VUI")]
        Code64,
        [EnumMember(Value = "XUI")]
        Code65,
        [EnumMember(Value = "ITI")]
        Code66,
        [EnumMember(Value = "ZVI")]
        Code67,
        [EnumMember(Value = "AXI")]
        Code68,
        [EnumMember(Value = "ZWI")]
        Code69,
        [EnumMember(Value = "YXI")]
        Code70,
        [EnumMember(Value = "ZXI")]
        Code71,
        [EnumMember(Value = "ZOE")]
        Code72,
        [EnumMember(Value = "OYI")]
        Code73,
        [EnumMember(Value = "YYI")]
        Code74,
        [EnumMember(Value = "TZI")]
        Code75,
        [EnumMember(Value = "SZI")]
        Code76,
        [EnumMember(Value = "WAO")]
        Code77,
        [EnumMember(Value = "UIO")]
        Code78,
        [EnumMember(Value = "YIO")]
        Code79,
        [EnumMember(Value = "SVE")]
        Code80,
        [EnumMember(Value = "AOO")]
        Code81,
        [EnumMember(Value = "UOO")]
        Code82,
        [EnumMember(Value = "TOO")]
        Code83,
        [EnumMember(Value = "IUO")]
        Code84,
        [EnumMember(Value = "OUO")]
        Code85,
        [EnumMember(Value = "WUO")]
        Code86,
        [EnumMember(Value = "XUO")]
        Code87,
        [EnumMember(Value = "WTE")]
        Code88,
        [EnumMember(Value = "OTO")]
        Code89,
        [EnumMember(Value = "UTO")]
        Code90,
        [EnumMember(Value = "TTO")]
        Code91,
        [EnumMember(Value = "OVS")]
        Code92,
        [EnumMember(Value = "STO")]
        Code93,
        [EnumMember(Value = "VTO")]
        Code94,
        [EnumMember(Value = "WTO")]
        Code95,
        [EnumMember(Value = "XTO")]
        Code96,
        [EnumMember(Value = "UVS")]
        Code97,
        [EnumMember(Value = "YTO")]
        Code98,
        [EnumMember(Value = "ZTO")]
        Code99,
        [EnumMember(Value = "ASO")]
        Code100,
        [EnumMember(Value = "OSO")]
        Code101,
        [EnumMember(Value = "WSO")]
        Code102,
        [EnumMember(Value = "AVO")]
        Code103,
        [EnumMember(Value = "UWO")]
        Code104,
        [EnumMember(Value = "WWO")]
        Code105,
        [EnumMember(Value = "ZWO")]
        Code106,
        [EnumMember(Value = "YXO")]
        Code107,
        [EnumMember(Value = "IYU")]
        Code108,
        [EnumMember(Value = "ZYU")]
        Code109,
        [EnumMember(Value = "OZU")]
        Code110,
        [EnumMember(Value = "ZZU")]
        Code111,
        [EnumMember(Value = "AAT")]
        Code112,
        [EnumMember(Value = "VYU")]
        Code113,
        [EnumMember(Value = "VO")]
        Code114,
        [EnumMember(Value = "YZU")]
        Code115,
        [EnumMember(Value = "EZU")]
        Code116,
        [EnumMember(Value = "VZU")]
        Code117,
        [EnumMember(Value = "UAT")]
        Code118,
        [EnumMember(Value = "WO")]
        Code119,
        [EnumMember(Value = "ETT")]
        Code120,
        [EnumMember(Value = "AIT")]
        Code121,
        [EnumMember(Value = "IST")]
        Code122,
        [EnumMember(Value = "OST")]
        Code123,
        [EnumMember(Value = "ZVT")]
        Code124,
        [EnumMember(Value = "UES")]
        Code125,
        [EnumMember(Value = "XAS")]
        Code126,
        [EnumMember(Value = "SUT")]
        Code127,
        [EnumMember(Value = "YXE")]
        Code128,
        [EnumMember(Value = "ZZI")]
        Code129,
        [EnumMember(Value = "OWI")]
        Code130,
        [EnumMember(Value = "XVT")]
        Code131,
        [EnumMember(Value = "YVT")]
        Code132,
        [EnumMember(Value = "ZWE")]
        Code133,
        /// <summary>
        /// Code134, value 134, is the last ResultCode member that carries an EnumMember string.
        /// </summary>
        [EnumMember(Value = "VSO")]
        Code134,
        /// <summary>
        /// No member from Code135 through Code182 has EnumMember. For a type marked DataContract,
        /// DataContractSerializer takes only members marked with EnumMember into the contract.
        /// These values therefore have no wire string and exist only as the numbers 135 to 182 in
        /// code.
        /// </summary>
        Code135,
        Code136,
        Code137,
        Code138,
        Code139,
        Code140,
        Code141,
        Code142,
        Code143,
        Code144,
        Code145,
        Code146,
        Code147,
        Code148,
        Code149,
        Code150,
        Code151,
        Code152,
        Code153,
        Code154,
        Code155,
        Code156,
        Code157,
        Code158,
        Code159,
        Code160,
        Code161,
        Code162,
        Code163,
        Code164,
        Code165,
        Code166,
        Code167,
        Code168,
        Code169,
        Code170,
        Code171,
        Code172,
        Code173,
        Code174,
        Code175,
        Code176,
        Code177,
        Code178,
        Code179,
        Code180,
        Code181,
        /// <summary>
        /// Last member, value 182, giving 183 members numbered 0 to 182.
        /// </summary>
        Code182
    }

    /// <summary>
    /// Four values, 0 to 3. Code1 has the same string as ResultCode.Code27, so that text means 1
    /// here but 27 when read as a ResultCode.
    /// </summary>
    [DataContract(Name = "VIU")]
    public enum SourceKind2
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "VZ")]
        Code1,
        [EnumMember(Value = "AWI")]
        Code2,
        [EnumMember(Value = "XEE")]
        Code3
    }

    /// <summary>
    /// Code1 to Code4 hold 1 to 4. The five alias names declared after Code4 reuse existing values
    /// instead of adding new ones: Standard and Single are both 0 like Default, Extended is 1,
    /// Multiple 2 and MathOnly 3, and Code4 has no alias. The aliases carry no EnumMember, so
    /// serializing one writes the string of the marked member with the same value. For example,
    /// Extended goes out with Code1's string.
    /// </summary>
    [DataContract(Name = "VOU")]
    public enum ModeKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "AII")]
        Code1,
        [EnumMember(Value = "OII")]
        Code2,
        [EnumMember(Value = "III")]
        Code3,
        /// <summary>
        /// Because several names share one value, Enum.ToString on such a value may return any of
        /// them. Code that needs to tell modes apart should compare values, not names.
        /// </summary>
        [EnumMember(Value = "EII")]
        Code4,
        // 002: the screens' names of the modes.
        Standard = Default, Single = Default, Extended = Code1, Multiple = Code2, MathOnly = Code3
    }

    /// <summary>
    /// Three members: Default is 0, Code1 is 1 and Code2 is 2. As in the other enums, only the
    /// attributed string appears in serialized data, never the member name.
    /// </summary>
    [DataContract(Name = "VSU")]
    public enum ChannelKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "IXE")]
        Code1,
        [EnumMember(Value = "OAS")]
        Code2
    }

    /// <summary>
    /// Five values, 0 to 4. Unlike most enums here, Default does not use the shared default string
    /// and has its own.
    /// </summary>
    [DataContract(Name = "VUU")]
    public enum LevelKind
    {
        [EnumMember(Value = "OUI")]
        Default,
        [EnumMember(Value = "SUO")]
        Code1,
        [EnumMember(Value = "AW")]
        Code2,
        [EnumMember(Value = "YEI")]
        Code3,
        [EnumMember(Value = "SYU")]
        Code4
    }

    /// <summary>
    /// Reuses two of LevelKind's strings one position later. LevelKind.Default's string (0 there)
    /// is PhaseKind.Code1 (1 here), and LevelKind.Code1's string (1 there) is PhaseKind.Code2 (2
    /// here). Mapping between the two types by string therefore gives different numbers than
    /// mapping by value.
    /// </summary>
    [DataContract(Name = "VVU")]
    public enum PhaseKind
    {
        [EnumMember(Value = "WTT")]
        Default,
        [EnumMember(Value = "OUI")]
        Code1,
        [EnumMember(Value = "SUO")]
        Code2,
        [EnumMember(Value = "IS")]
        Code3,
        [EnumMember(Value = "XTE")]
        Code4
    }

    /// <summary>
    /// Five values, 0 to 4. Code1's string also belongs to ResultCode.Code121, which is 121 in that
    /// type.
    /// </summary>
    [DataContract(Name = "VWU")]
    public enum StateKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "AIT")]
        Code1,
        [EnumMember(Value = "OUT")]
        Code2,
        [EnumMember(Value = "TUT")]
        Code3,
        [EnumMember(Value = "UUT")]
        Code4
    }

    /// <summary>
    /// Only two values, 0 and 1, and Default has a string of its own. Any other integer cast to
    /// FlagKind is still a legal C# value but matches no member and has no string in the contract.
    /// </summary>
    [DataContract(Name = "WXU")]
    public enum FlagKind
    {
        [EnumMember(Value = "EES")]
        Default,
        [EnumMember(Value = "WZE")]
        Code1
    }

    /// <summary>
    /// Seven values, 0 to 6. Default again uses a string of its own rather than the shared one.
    /// </summary>
    [DataContract(Name = "WYO")]
    public enum TypeKind
    {
        [EnumMember(Value = "WS")]
        Default,
        [EnumMember(Value = "OYE")]
        Code1,
        [EnumMember(Value = "IX")]
        Code2,
        [EnumMember(Value = "AXO")]
        Code3,
        [EnumMember(Value = "XWO")]
        Code4,
        [EnumMember(Value = "EXO")]
        Code5,
        [EnumMember(Value = "TXO")]
        Code6
    }

    /// <summary>
    /// Nine values, 0 to 8. Casting an integer such as 9 gives a RegionKind2 that matches no
    /// member.
    /// </summary>
    [DataContract(Name = "XEU")]
    public enum RegionKind2
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "VAO")]
        Code1,
        [EnumMember(Value = "OX")]
        Code2,
        [EnumMember(Value = "XWE")]
        Code3,
        [EnumMember(Value = "ITO")]
        Code4,
        [EnumMember(Value = "EAS")]
        Code5,
        [EnumMember(Value = "IYI")]
        Code6,
        [EnumMember(Value = "AAS")]
        Code7,
        [EnumMember(Value = "IO")]
        Code8
    }

    /// <summary>
    /// Five values, 0 to 4, with Default on the shared string.
    /// </summary>
    [DataContract(Name = "XIE")]
    public enum ActionKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "XTT")]
        Code1,
        [EnumMember(Value = "YTT")]
        Code2,
        [EnumMember(Value = "OS")]
        Code3,
        [EnumMember(Value = "US")]
        Code4
    }

    /// <summary>
    /// Four values, 0 to 3, with Default on the shared string.
    /// </summary>
    [DataContract(Name = "XIU")]
    public enum UnitKind2
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "XI")]
        Code1,
        [EnumMember(Value = "WI")]
        Code2,
        [EnumMember(Value = "WVI")]
        Code3
    }

    /// <summary>
    /// Five values, 0 to 4, with Default on the shared string.
    /// </summary>
    [DataContract(Name = "XZO")]
    public enum ClassKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "OI")]
        Code1,
        [EnumMember(Value = "VXI")]
        Code2,
        [EnumMember(Value = "IIO")]
        Code3,
        [EnumMember(Value = "TYE")]
        Code4
    }

    /// <summary>
    /// Sixteen values, 0 to 15. Code1 through Code5 use the strings of ResultCode.Code126, Code130,
    /// Code128, Code127 and Code129, in that order. The same text therefore yields 1 to 5 here but
    /// 126 to 130 as a ResultCode.
    /// </summary>
    [DataContract(Name = "YOS")]
    public enum FieldKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "XAS")]
        Code1,
        [EnumMember(Value = "OWI")]
        Code2,
        [EnumMember(Value = "YXE")]
        Code3,
        [EnumMember(Value = "SUT")]
        Code4,
        [EnumMember(Value = "ZZI")]
        Code5,
        [EnumMember(Value = "XES")]
        Code6,
        [EnumMember(Value = "EZE")]
        Code7,
        [EnumMember(Value = "SAT")]
        Code8,
        [EnumMember(Value = "WZI")]
        Code9,
        [EnumMember(Value = "UVT")]
        Code10,
        [EnumMember(Value = "TUE")]
        Code11,
        [EnumMember(Value = "SV")]
        Code12,
        [EnumMember(Value = "EYO")]
        Code13,
        [EnumMember(Value = "OOE")]
        Code14,
        [EnumMember(Value = "WY")]
        Code15
    }

    /// <summary>
    /// Forty-six values, 0 to 45. Several strings match ResultCode members at other numbers: Code15
    /// shares ResultCode.Code17's, Code16 shares Code71's, and Code22 and Code23 share those of
    /// ResultCode.Code117 and Code116.
    /// </summary>
    [DataContract(Name = "YXU")]
    public enum CategoryKind
    {
        [EnumMember(Value = "WVT")]
        Default,
        [EnumMember(Value = "VT")]
        Code1,
        [EnumMember(Value = "TAE")]
        Code2,
        [EnumMember(Value = "SAE")]
        Code3,
        [EnumMember(Value = "ZZ")]
        Code4,
        [EnumMember(Value = "AAE")]
        Code5,
        [EnumMember(Value = "XZ")]
        Code6,
        [EnumMember(Value = "YZ")]
        Code7,
        [EnumMember(Value = "EY")]
        Code8,
        [EnumMember(Value = "YX")]
        Code9,
        [EnumMember(Value = "WVE")]
        Code10,
        [EnumMember(Value = "TWO")]
        Code11,
        [EnumMember(Value = "IUS")]
        Code12,
        [EnumMember(Value = "SOO")]
        Code13,
        [EnumMember(Value = "ZEE")]
        Code14,
        [EnumMember(Value = "ZV")]
        Code15,
        [EnumMember(Value = "ZXI")]
        Code16,
        [EnumMember(Value = "SET")]
        Code17,
        [EnumMember(Value = "WXI")]
        Code18,
        [EnumMember(Value = "UZI")]
        Code19,
        [EnumMember(Value = "VY")]
        Code20,
        [EnumMember(Value = "XOS")]
        Code21,
        [EnumMember(Value = "VZU")]
        Code22,
        [EnumMember(Value = "EZU")]
        Code23,
        [EnumMember(Value = "IAT")]
        Code24,
        [EnumMember(Value = "OAT")]
        Code25,
        [EnumMember(Value = "EAT")]
        Code26,
        [EnumMember(Value = "WYU")]
        Code27,
        [EnumMember(Value = "YYU")]
        Code28,
        [EnumMember(Value = "XYU")]
        Code29,
        [EnumMember(Value = "WOT")]
        Code30,
        [EnumMember(Value = "XOT")]
        Code31,
        [EnumMember(Value = "VOT")]
        Code32,
        [EnumMember(Value = "SOT")]
        Code33,
        [EnumMember(Value = "OOT")]
        Code34,
        [EnumMember(Value = "UOT")]
        Code35,
        [EnumMember(Value = "USS")]
        Code36,
        [EnumMember(Value = "TSS")]
        Code37,
        [EnumMember(Value = "SSS")]
        Code38,
        [EnumMember(Value = "VSS")]
        Code39,
        [EnumMember(Value = "WSS")]
        Code40,
        [EnumMember(Value = "XSS")]
        Code41,
        [EnumMember(Value = "YSS")]
        Code42,
        [EnumMember(Value = "ZSS")]
        Code43,
        [EnumMember(Value = "AVS")]
        Code44,
        /// <summary>
        /// Last member, value 45. New members belong after it so that existing numbers stay the
        /// same.
        /// </summary>
        [EnumMember(Value = "STS")]
        Code45
    }
}
