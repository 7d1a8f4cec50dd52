/*
 * Checks the mapping rules with no network or database. Each test builds a getParty reply by hand,
 * runs it through getres and reads back the Details it yields. Row makes one single-attribute
 * entry, and Party wraps entries in partyDetails beside one contact with city PUNE. Map decodes
 * the JSON that getres returns into Getparty_RES.
 */
using System.Web.Script.Serialization;
using Xunit;

namespace GethospitalDetails.Tests
{
    /// <summary>
    /// The mapping rules of gethospitaldetail.getres, on small getParty replies.
    /// </summary>
    public class MappingTests
    {
        static string Row(string name, string value)
        {
            return "{\"attributes\":{\"attributeName\":\"" + name + "\",\"attributeValue\":\"" + value + "\"}}";
        }

        static string Party(params string[] rows)
        {
            // partyCode is always P1 and the contact list always has one entry, so only the rows
            // passed in vary between tests.
            return "{\"partyDetail\":{\"partyCode\":\"P1\",\"partyDetails\":[" + string.Join(",", rows) + "],\"contactDetails\":[{\"cityCode\":\"PUNE\"}]}}";
        }

        static Details Map(string reply)
        {
            return new JavaScriptSerializer().Deserialize<Getparty_RES>(new gethospitaldetail().getres(reply)).Details;
        }

        [Fact]
        public void AddressJoinDropsEmptyParts()
        {
            Details details = Map(Party(
                Row("Address Line 1", "12 Main Rd"), Row("Address Line 2", ""), Row("City1", "Pune"),
                Row("Emirates/State", "MH"), Row("Zip Code Provider", "411001")));

            Assert.Equal("12 Main Rd, Pune, MH, 411001", details.Hospital_address_city_state_pincode);
        }

        /// <summary>
        /// Lowercase y maps to null: the match is case-sensitive, and any value other than Y or N
        /// leaves the field unset.
        /// </summary>
        [Theory]
        [InlineData("Y", "Yes")]
        [InlineData("N", "No")]
        [InlineData("y", null)]
        public void NabhMapsOnlyYAndN(string value, string expected)
        {
            Assert.Equal(expected, Map(Party(Row("NABH", value))).Certified_Provider_Network_NABH);
        }

        [Fact]
        public void EmptyCustomerRatingKeepsEarlierValue()
        {
            // Two rows share the same name, and the empty second value does not overwrite 4.5.
            Details details = Map(Party(Row("Customer Rating Details", "4.5"), Row("Customer Rating Details", "")));

            Assert.Equal("4.5", details.Customer_Rating_Details);
        }

        [Fact]
        public void StaffCountInSetIgnoresEmptyWhileIcuFieldTakesIt()
        {
            // This Infrastructure row carries its data in multiSetAttribute: set 1 has 40 doctors
            // and 12 ICU beds, and set 2 has both values empty.
            string sets = "{\"attributes\":{\"attributeName\":\"Infrastructure\",\"attributeValue\":\"\"},\"multiSetAttribute\":["
                + "{\"setNo\":\"1\",\"attributes\":[{\"attributeName\":\"Number of Doctors\",\"attributeValue\":\"40\"},{\"attributeName\":\"Total number of ICU beds in the hospital\",\"attributeValue\":\"12\"}]},"
                + "{\"setNo\":\"2\",\"attributes\":[{\"attributeName\":\"Number of Doctors\",\"attributeValue\":\"\"},{\"attributeName\":\"Total number of ICU beds in the hospital\",\"attributeValue\":\"\"}]}]}";

            Details details = Map(Party(sets));

            // Number of Doctors keeps 40 from set 1 despite set 2's empty value. The ICU field
            // ends as set 2's empty string, so the two fields follow different overwrite rules.
            Assert.Equal("40", details.Number_of_Doctors);
            Assert.Equal("", details.Total_number_of_ICU_beds_in_the_hospital);
        }

        [Fact]
        public void RowWithoutAttributesOrWithNullValueLeavesTheOthersMapped()
        {
            string setOnly = "{\"multiSetAttribute\":[{\"setNo\":\"1\",\"attributes\":[{\"attributeName\":\"Number of Doctors\",\"attributeValue\":\"40\"}]}]}";
            string nullValue = "{\"attributes\":{\"attributeName\":\"Provider Name\",\"attributeValue\":null}}";

            // One row has no attributes object and another has a null attributeValue. Neither
            // stops the NABH row or the set's doctor count from mapping, and the null-valued
            // Provider Name leaves Hospital_name null.
            Details details = Map(Party(Row("NABH", "Y"), setOnly, nullValue));

            Assert.Equal("Yes", details.Certified_Provider_Network_NABH);
            Assert.Equal("40", details.Number_of_Doctors);
            Assert.Null(details.Hospital_name);
        }
    }
}
