// Stand-in for the maker's registration password check, which cannot be had here. It is
// compiled into the program and refuses every call sign and password, so the copy stays
// unregistered.
namespace ZalleDor
{
    internal static class PasswordCheck
    {
        /// <summary>
        /// The registration status for a call sign and password: "10.3" when the maker's check
        /// accepts them; this stand-in accepts none.
        /// </summary>
        public static string Status(string call, string password)
        {
            return "";
        }
    }
}
