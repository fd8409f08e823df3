/*
 * Defines one logged contact as a flat record of public fields, almost all of them strings that
 * start empty, plus two static lists of such records shared by the whole program. The statistics,
 * hourly graph and section map windows read QSOList.QSOlist directly. They group and count it by
 * band, contest mode, section, points and the date and time strings.
 */
namespace ZalleDor
{
    /// <summary>
    /// One contact. The fields stand in the order of the main list's columns (Form1_Load), the
    /// "Date / Time" column showing fldDateStr with fldTimeOnStr, which stands last; the log
    /// table has one column per field.
    /// </summary>
    public class VariablesQSORecord
    {
        /// <summary>
        /// fldPrimaryKey and fldPoints are the only fields that are not strings, and both start at
        /// zero.
        /// </summary>
        public System.Int32 fldPrimaryKey;
        public string fldAge = "";
        public string fldARCI = "";
        public string fldBand = "";
        public string fldCall = "";
        public string fldCategory = "";
        public string fldCheck = "";
        public string fldClass = "";
        public string fldComments = "";
        public string fldComputerName = "";
        public string fldContestID = "";
        public string fldContinent = "";
        public string fldCountryDXCC = "";
        public string fldCountryWorked = "";
        public string fldCountyR = "";
        public string fldCountyS = "";
        public string fldCQZone = "";
        /// <summary>
        /// frmGraph joins fldDateStr, a space and fldTimeOnStr and parses the result; a contact
        /// whose text does not parse is left out of the graph.
        /// </summary>
        public string fldDateStr = "";
        public string fldFists = "";
        public string fldFrequency = "";
        public string fldFuture1 = "";
        public string fldFuture2 = "";
        public string fldGridR = "";
        public string fldGridS = "";
        public string fldIARUZone = "";
        public string fldInitials = "";
        public string fldIOTA = "";
        public string fldITUZone = "";
        public string fldLightHouse = "";
        public string fldMode = "";
        /// <summary>
        /// The statistics count only the exact values "CW", "PH" and "DIG"; any other value adds to
        /// a band's total alone.
        /// </summary>
        public string fldModeContest = "";
        public string fldNameR = "";
        public string fldNameS = "";
        public string fldOperator = "";
        public string fldOther1 = "";
        public string fldOther2 = "";
        public string fldOther3 = "";
        public string fldOther4 = "";
        public string fldOther5 = "";
        public string fldOther6 = "";
        public string fldOther7 = "";
        public string fldOther8 = "";
        /// <summary>
        /// Summed over the log to give the statistics points, then multiplied by the number of
        /// distinct fldSection values to give the score.
        /// </summary>
        public double fldPoints;
        public string fldPower = "";
        public string fldPrecedence = "";
        public string fldPrefix = "";
        public string fldPropMode = "";
        public string fldQSLConfByR = "";
        public string fldQSLConfByS = "";
        public string fldQSLR = "";
        public string fldQSLS = "";
        public string fldQTHGroup = "";
        public string fldRstR = "";
        public string fldRstS = "";
        public string fldSatName = "";
        public string fldSection = "";
        public string fldSerialNoR = "";
        public string fldSerialNoS = "";
        public string fldSPC = "";
        public string fldSPCNum = "";
        public string fldState = "";
        public string fldStation = "";
        public string fldTenTen = "";
        public string fldTimeOffStr = "";
        public string fldTransmitterID = "";
        public string fldTimeOnStr = "";

        /// <summary>
        /// Collected once, when the type is first used. It holds every public instance field,
        /// strings and numbers alike, and not itself, because it is static.
        /// </summary>
        public static readonly System.Reflection.FieldInfo[] Fields = typeof(VariablesQSORecord).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
    }

    internal class QSOList
    {
        /// <summary>
        /// Static, so every window reads and changes the same list of contacts.
        /// </summary>
        public static System.Collections.Generic.List<VariablesQSORecord> QSOlist = new System.Collections.Generic.List<VariablesQSORecord>();
    }

    internal class QSOListTemp
    {
        public static System.Collections.Generic.List<VariablesQSORecord> QSOlistTemp = new System.Collections.Generic.List<VariablesQSORecord>();
    }

    internal static class Constants
    {
        public const string ProgramVersion = "1.0";
        /// <summary>
        /// Built at compile time from ProgramVersion, so changing the version also changes the
        /// title.
        /// </summary>
        public const string FullTitle = "FENVIDEX's Hiram P. Maxim Contest Log " + ProgramVersion;
    }
}
