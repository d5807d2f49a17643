/*
 * Declares an empty analyzer type holding no state or logic.
 */
using Connection.Protocols.FT12;

namespace Connection.Protocols.IEC101
{
    public class AsduAnalyzer
    {
        public AsduAnalyzer()
        {}
    }
}
