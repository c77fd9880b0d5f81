/*
 * A small value type wraps a three-way No/Yes/Cancel choice and converts implicitly to and from
 * its enum and int.
 */
namespace Cyvivia.Classes
{
    public struct YesNoCancel
    {
        /// <summary>
        /// A default instance holds 0, which is No.
        /// </summary>
        private PossibleValues value;

        public static implicit operator YesNoCancel(PossibleValues possibleValues)
        {
            return new YesNoCancel { value = possibleValues };
        }

        public static implicit operator PossibleValues(YesNoCancel yesNoCancelObj)
        {
            return yesNoCancelObj.value;
        }

        /// <summary>
        /// The cast is not checked, so any int converts, and values other than 0–2 give an unnamed
        /// enum value.
        /// </summary>
        public static implicit operator YesNoCancel(int intValue)
        {
            return new YesNoCancel { value = (PossibleValues)intValue };
        }

        public static implicit operator int(YesNoCancel yesNoCancelObj)
        {
            return (int)yesNoCancelObj.value;
        }

        public static readonly PossibleValues No = PossibleValues.No;
        public static readonly PossibleValues Yes = PossibleValues.Yes;
        public static readonly PossibleValues Cancel = PossibleValues.Cancel;

        public enum PossibleValues
        {
            No = 0,
            Yes = 1,
            Cancel = 2
        }
    }
}
