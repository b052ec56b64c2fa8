/*
 * Holds COM HRESULT codes as int constants for comparing against values returned by COM calls;
 * S_OK and S_FALSE are success codes.
 */
namespace HtmlEditor
{
    struct HRESULT
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        /// <summary>
        /// The unchecked cast is needed because these hex literals exceed int.MaxValue; it keeps
        /// the bit pattern, so each failure code is negative as an int.
        /// </summary>
        public const int E_PENDING = unchecked((int)0x8000000A);
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_ABORT = unchecked((int)0x80004004);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);
        public const int E_HANDLE = unchecked((int)0x80070006);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
    }
}
