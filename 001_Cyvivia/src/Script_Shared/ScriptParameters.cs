using System.Text;

namespace Script_Shared
{
	/// <summary>
	/// Provides information about an argument in a function format descriptor.
	/// </summary>
	public class ArgumentDescriptor
	{
		/// <summary>
		/// Create the descriptor
		/// </summary>
		/// <param name="startIndex">The first character in the format descriptor</param>
		/// <param name="length">The length of the descriptor</param>
		/// <param name="dataType">The data type of the string.</param>
		public ArgumentDescriptor(int startIndex, int length, System.Type dataType)
		{
			// StartIndex and Length cover the whole descriptor including the '%'. For example,
			// "%ld" at index 4 gives StartIndex 4 and Length 3.
			StartIndex = startIndex;
			Length = length;
			DataType = dataType;
		}

		/// <summary>
		/// The index of the first character of the descriptor.
		/// </summary>
		public int StartIndex { get; set; }

		/// <summary>
		/// The length of the descriptor
		/// </summary>
		public int Length { get; set; }

		/// <summary>
		/// The data type of the data.
		/// </summary>
		public System.Type DataType { get; set; }
	}

    /// <summary>
    /// A parameters wrapper for script calls.  This will parse the incoming 
    /// parameters and provide hooks for replacing values in the call.
    /// </summary>
    public class ScriptParameters
    {
        private readonly string _functionCall;
        private readonly string[] _parameters;

        /// <summary>
        /// Count the number of parameters specified in the function call
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Construct the class with the information from the javascript function call.
        /// </summary>
        /// <param name="functionCall">The full javascript function call.</param>
        public ScriptParameters(string functionCall)
        {
            // Format descriptors can be:
            //   %s - string
            //   %d - digit
            //   %ld - long digit
            _functionCall = functionCall;
            // The slot count is fixed here from the template. Slots start as null, and Build
            // inserts nothing for one that is never set.
            Count = CountParameters(functionCall);
            _parameters = new string[Count];
        }

        /// <summary>
        /// Null counts as no parameters. Example: "f(%s, %d, %ld)" gives 3, and "50%" or "%x" adds
        /// nothing.
        /// </summary>
        private static int CountParameters(string functionCall)
        {
            if (functionCall == null)
            {
                return 0;
            }

            var count = 0;
            var searchIndex = 0;

            while (searchIndex >= 0)
            {
                var arg = NextArg(functionCall, searchIndex);
                if (arg == null) break;
                // Scanning resumes after the whole descriptor, so the "d" in "%ld" is never
                // counted a second time.
                searchIndex = arg.StartIndex + arg.Length;
                count++;
            }

            return count;
        }

        /// <summary>
        /// Get or set a parameter based on its index
        /// </summary>
        /// <param name="i">The index of the parameter to change.  Zero based.</param>
        /// <returns>The value of the parameter.</returns>
        public string this[int i]
        {
            get
            {
                // An out-of-range index reads as null instead of throwing.
                if (i < 0 || i >= Count)
                {
                    return null;
                }
                return _parameters[i];
            }
            set
            {
                // Writes outside 0..Count-1 are silently dropped, so callers can set more slots
                // than the template has.
                if (i < 0 || i >= Count)
                {
                    return;
                }
                _parameters[i] = value;
            }
        }

        /// <summary>
        /// Build the script to execute
        /// </summary>
        /// <returns></returns>
        public string Build()
        {
            var sb = new StringBuilder(_functionCall);
            int currIndex = 0;
                      int searchIndex = 0;
            while (searchIndex >= 0)
            {
                var arg = NextArg(sb.ToString(), searchIndex);
                if (arg == null)
                    break;
                // Descriptors are replaced in order of appearance, so slot 0 fills the first one.
                sb.Remove(arg.StartIndex, arg.Length);
                sb.Insert(arg.StartIndex, _parameters[currIndex]);
                // Scanning resumes after the inserted value, so a '%' inside a value is never
                // treated as a descriptor. A slot left unset inserts nothing.
                searchIndex = arg.StartIndex + (_parameters[currIndex]?.Length ?? 0);
                currIndex++;
            }

            return sb.ToString();
        }

        private static ArgumentDescriptor NextArg(string functionCall, int startIndex)
        {
            for (int i = startIndex; i < functionCall.Length; i++)
            {
                // A '%' in the last position has no type letter after it and is ignored.
                if (functionCall[i] == '%' && i + 1 < functionCall.Length)
                {
                    if (functionCall[i + 1] == 's')
                    {
                        return new ArgumentDescriptor(i, 2, typeof (string));
                    }
                    if (functionCall[i + 1] == 'd')
                    {
                        return new ArgumentDescriptor(i, 2, typeof (int));
                    }
                    // "%l" not followed by 'd' is not a descriptor, and scanning moves on to the
                    // next character.
                    if ((functionCall[i + 1] == 'l') && (i + 2 < functionCall.Length) && (functionCall[i + 2] == 'd'))
                    {
                        return new ArgumentDescriptor(i, 3, typeof (long));
                    }
                }
            }

            return null;
        }
    }
}
