namespace Symbology_Shared.InfinitePeripheral
{
    public static class IPCScannerSymbologiesHelper
    {
        /// <summary>
        /// The symbology's name as the client and the settings files write it (its EnumMember text).
        /// </summary>
        public static string GetVelocityStringRepresentation(IPCScannerSymbologies symbology)
        {
            return EnumHelpers.GetEnumMemberAttrValue(typeof(IPCScannerSymbologies), symbology);
        }
    }
}
