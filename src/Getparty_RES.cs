/*
 * Plain data classes for the service's JSON. Request carries the partyCode posted by the caller.
 * GetPartyResponse is the shape the core system's reply is deserialized into by
 * JavaScriptSerializer. Getparty_RES wraps the flat Details record that is serialized back to the
 * caller. A reply nests party attributes in two ways, and getres reads both: one name/value pair
 * per PartyDetails row, and numbered sets of pairs under multiSetAttribute.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace GethospitalDetails
{
    public class Getparty_RES
    {



        /// <summary>
        /// Holds the mapped profile, so the serialized reply has the form {"Details":{...}}.
        /// </summary>
        public Details Details { get; set; }
    }

    public class Request
    {
        /// <summary>
        /// Escaped with Uri.EscapeDataString and appended to the GetPartyUrl setting, so a code
        /// such as "A/1" is sent as "A%2F1".
        /// </summary>
        public string partyCode { get; set; }

    }

    public class Attributes
    {
        public string attributeName { get; set; }
        public string attributeValue { get; set; }
    }

    public class ContactDetail
    {
        public string typeOfContact { get; set; }
        public string effectiveDate { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string addressLine3 { get; set; }
        public string pinCode { get; set; }
        /// <summary>
        /// Properties typed object take whatever JSON value arrives, whether string, number or
        /// null. Of these, getres reads only mobileNumber, through ToString.
        /// </summary>
        public object districtCode { get; set; }
        public string cityCode { get; set; }
        public string stateCode { get; set; }
        public string countryCode { get; set; }
        public string telephoneNumber { get; set; }
        public object mobileNumber { get; set; }
        public object faxNumber { get; set; }
        public object whatsappNumber { get; set; }
        public string email1 { get; set; }
        public object email2 { get; set; }
        public object email3 { get; set; }
    }

    public class PartyDetail
    {
        public string indvOrOrg { get; set; }
        public string partyCode { get; set; }
        public object firstName { get; set; }
        public object middleName { get; set; }
        public object lastName { get; set; }
        public object otherName { get; set; }
        public string businessName { get; set; }
        public object initial { get; set; }
        public object citizenshipId { get; set; }
        public object sex { get; set; }
        public object nationality { get; set; }
        public object occupation { get; set; }
        public object parentPartyCode { get; set; }
        public string effectiveDate { get; set; }
        public object company { get; set; }
        public string userCode { get; set; }
        public object roleCode { get; set; }
        public object dateofBirth { get; set; }
        public string stakeHolder { get; set; }
        /// <summary>
        /// getres reads each entry twice: its single attributes pair in the first pass and its
        /// multiSetAttribute sets in the second, skipping whichever is null. A null list throws in
        /// the first pass.
        /// </summary>
        public List<PartyDetails> partyDetails { get; set; }
        public List<ContactDetail> contactDetails { get; set; }
        public List<object> relatedPartyCodes { get; set; }
        public string partyStatus { get; set; }
        public object createOrUpdateFlag { get; set; }
        public object wellnessIdFlag { get; set; }
        public object policyNumber { get; set; }
        public string partyName { get; set; }
    }

    public class PartyDetails
    {
        public Attributes attributes { get; set; }
        public List<MultiSetAttribute> multiSetAttribute { get; set; }
    }

    public class MultiSetAttribute
    {
        /// <summary>
        /// setNo is not read, so pairs from every set feed the same fields, and a name found in two
        /// sets keeps the later value, subject to getres's empty-value rules.
        /// </summary>
        public string setNo { get; set; }
        public List<Attribute> attributes { get; set; }
    }

    public class Attribute
    {
        public string attributeName { get; set; }
        public string attributeValue { get; set; }
    }

    public class Response
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public object messages { get; set; }
    }

    public class GetPartyResponse
    {
        /// <summary>
        /// getres reads only partyDetail, and a reply without it makes getres throw.
        /// </summary>
        public PartyDetail partyDetail { get; set; }
        public Response response { get; set; }
    }
}
