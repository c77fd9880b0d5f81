namespace Symbology_Shared.Camera
{
    public static class CameraScannerSymbologiesHelper
    {
        /// <summary>
        /// The symbology's name as the client and the settings files write it (its EnumMember text).
        /// </summary>
        public static string GetVelocityStringRepresentation(CameraScannerSymbologies symbology)
        {
            return EnumHelpers.GetEnumMemberAttrValue(typeof(CameraScannerSymbologies), symbology);
        }
    }
}
