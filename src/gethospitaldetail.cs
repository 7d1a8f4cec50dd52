/*
 * Turns the core system's party reply, passed in by Service1.dropreq as a JSON string, into one
 * flat Details record and returns that record serialized. getres deserializes the reply into
 * GetPartyResponse and then fills Details in three stages. First it reads the single name/value
 * pair on each partyDetails row, joining the address parts into one line. Next it reads the pairs
 * inside every multiSetAttribute set, and last it reads a few fields from the first contactDetails
 * entry. Matching is by exact attribute name, and a field whose name never appears stays null and
 * is written out as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

namespace GethospitalDetails
{
    /// <summary>
    /// Keeps no fields; getres holds all its state in locals, so dropreq can create a fresh
    /// instance for each call.
    /// </summary>
    public class gethospitaldetail
    {
        /// <summary>
        /// Returns the serialized Getparty_RES on success. Any exception, such as a reply that is
        /// not JSON or has no partyDetail, reaches the caller.
        /// </summary>
        public string getres(string res)
        {
           
            // getparty_RES is the outer envelope; its Details property is replaced by the filled
            // details object just before serialization.
            Getparty_RES getparty_RES = new Getparty_RES();
            getparty_RES.Details = new Details();

            Details details = new Details();
            // Deserialization runs outside the try, so a reply that is not valid JSON throws here.
            // A reply of literal null gives a null res_parm, and the first access below then
            // throws.
            GetPartyResponse res_parm = new JavaScriptSerializer().Deserialize<GetPartyResponse>(res);
            // Address parts start as empty strings rather than null, so any part never seen is
            // simply dropped by the join in the loop.
            string address1 = string.Empty;
            string address2 = string.Empty;
            string address3 = string.Empty;
            string city = string.Empty;
            string district = string.Empty;
            string emirates_state = string.Empty;
            string pin = string.Empty;

            try
            {

                // partyCode and partyStatus are copied only when non-empty; otherwise
                // Hospital_code and HOSPITAL_Status stay null. Both are read straight from
                // partyDetail, so a reply without partyDetail throws a NullReferenceException
                // here.
                if (res_parm.partyDetail.partyCode != null && res_parm.partyDetail.partyCode != "")
                {
                    details.Hospital_code = res_parm.partyDetail.partyCode.ToString();
                }
                if (res_parm.partyDetail.partyStatus != null && res_parm.partyDetail.partyStatus != "")
                {
                    details.HOSPITAL_Status = res_parm.partyDetail.partyStatus.ToString();
                }
                // The while repeats the full foreach once per row, so with three rows every row is
                // read three times. Each pass makes the same assignments in the same order, so the
                // final state equals that of one pass. An empty list skips the body and leaves
                // Hospital_address_city_state_pincode null rather than "", while a null list
                // throws on Count.
                int i = 0;
                while (res_parm.partyDetail.partyDetails.Count > i)
                {
                    // A row without an attributes object, or without its value, is left to the
                    // second pass.
                    foreach (PartyDetails row in res_parm.partyDetail.partyDetails)
                    {
                        if (row.attributes == null || row.attributes.attributeValue == null)
                        {
                            continue;
                        }
                        // Attribute names are compared exactly and case-sensitively. When a name
                        // repeats, the last matching row with a value wins.
                        if (row.attributes.attributeName == "Provider Name")
                        {
                            // Unlike Customer Rating Details, these fields take the value as is,
                            // even "".
                            details.Hospital_name = row.attributes.attributeValue.ToString();
                        }
                        // Copied as sent, with no case or value normalization.
                        if (row.attributes.attributeName == "Network Status")
                        {
                            details.Network_status = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Provider Network Type")
                        {
                            // Attribute names and property names differ here: Provider Network
                            // Type fills Preferred_network_hospital, and Email Id Provider fills
                            // HOSPITAL_Email. When tracing a field, search by the quoted name.
                            details.Preferred_network_hospital = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Email Id Provider")
                        {
                            details.HOSPITAL_Email = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "QSQ Score")
                        {
                            details.QSQrating = row.attributes.attributeValue.ToString();
                        }

                        // The name is compared character for character, quoted text included, so
                        // only an attribute sent with exactly this name fills Specilisationfilter.
                        if (row.attributes.attributeName == "Refer 'Specilization' from screenshot 1")
                        {
                            details.Specilisationfilter = row.attributes.attributeValue.ToString();
                        }
                        // Only "Y" and "N" are translated, to "Yes" and "No". Any other value,
                        // lowercase "y" included, leaves the field as an earlier row set it, or
                        // null.
                        if (row.attributes.attributeName == "NABH")
                        {
                            if (row.attributes.attributeValue == "Y")
                            {
                                details.Certified_Provider_Network_NABH = "Yes";
                            }
                            if (row.attributes.attributeValue == "N")
                            {
                                details.Certified_Provider_Network_NABH = "No";
                            }
                        }
                        // Also matched by its full literal name. The value is stored unchanged,
                        // without the Y/N translation that NABH gets.
                        if (row.attributes.attributeName == "Refer 'FWA Status' from screenshot 1")
                        {
                            details.Hospitals_not_eligible_for_Cashless_and_Reimbursement = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Email Id Provider")
                        {
                            details.HOSPITAL_Email = row.attributes.attributeValue.ToString();
                        }
                        // The STD code and the two phone numbers stay in separate fields and are
                        // never joined to each other.
                        if (row.attributes.attributeName == "STD Code")
                        {
                            details.HOSPITAL_Std_Code = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Landline Number")
                        {
                            details.HOSPITAL_Land_Line_1 = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Alternate Number")
                        {
                            details.HOSPITAL_Land_Line_2 = row.attributes.attributeValue.ToString();
                        }
                        // Longitude and latitude stay text with no number parsing, so "18.52"
                        // passes through unchanged and a malformed value is not rejected.
                        if (row.attributes.attributeName == "Longitude")
                        {
                            details.HOSPITAL_Longitude = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Latitude")
                        {
                            details.HOSPITAL_Latitude = row.attributes.attributeValue.ToString();
                        }
                        // Address parts go into locals, not into details; they reach the output
                        // only through the join at the end of each row.
                        if (row.attributes.attributeName == "Address Line 1")
                        {
                            address1 = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Address Line 2")
                        {
                            address2 = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Address Line 3")
                        {
                            address3 = row.attributes.attributeValue.ToString();
                        }
                        // The attribute name is City1, so a row named City matches nothing.
                        if (row.attributes.attributeName == "City1")
                        {
                            city = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "District")
                        {
                            district = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Emirates/State")
                        {
                            emirates_state = row.attributes.attributeValue.ToString();
                        }
                        // Zip Code Provider feeds only the joined address; HOSPITAL_PIN comes
                        // separately from the first contact entry.
                        if (row.attributes.attributeName == "Zip Code Provider")
                        {
                            pin = row.attributes.attributeValue.ToString();
                        }
                        if (row.attributes.attributeName == "Customer Rating Details")
                        {
                            // The extra "" check means an empty value never replaces a rating set
                            // by an earlier row.
                            if (row.attributes.attributeValue != null && row.attributes.attributeValue != "")
                            {
                                details.Customer_Rating_Details = row.attributes.attributeValue.ToString();
                            }
                        }

                        // Runs on every row read here, so the final value reflects all parts
                        // collected by the last row. Empty parts are dropped so no doubled
                        // separators appear.
                        // Example: "12 Main Rd", "", "", "Pune", "", "MH", "411001" gives "12 Main
                        // Rd, Pune, MH, 411001".
                        string fulladdress = string.Join(", ", new List<string> { address1, address2, address3, city, district, emirates_state, pin }.Where(s => !string.IsNullOrEmpty(s)));
                        details.Hospital_address_city_state_pincode = fulladdress;
                       
                    }
                    i++;
                }


                // Second pass: walks every row by index and, inside each row, every numbered set,
                // matching each pair by name. All sets feed the same fields, and the last match in
                // row, then set, then pair order wins, subject to the empty checks below. Rows
                // whose multiSetAttribute is null and sets whose attributes is null are skipped,
                // but a null row or a null pair throws.
                int g = 0;
                while (g < res_parm.partyDetail.partyDetails.Count)
                {
                    // Check if the collection is not null
                    if (res_parm.partyDetail.partyDetails[g].multiSetAttribute != null)
                    {
                        int h = 0;

                        // Iterate through elements in the collection
                        while (h < res_parm.partyDetail.partyDetails[g].multiSetAttribute.Count)
                        {
                            // Check if the nested collection is not null
                            if (res_parm.partyDetail.partyDetails[g].multiSetAttribute[h].attributes != null)
                            {
                               
                                foreach (Attribute row  in res_parm.partyDetail.partyDetails[g].multiSetAttribute[h].attributes)
                                {

                                    // The bed and staff counts from here through the nurse count
                                    // require a non-empty value, so an empty value never clears a
                                    // count found earlier.
                                    if (row.attributeName == "Total Bed strength of the Hospital")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Total_Bed_strength_of_the_Hospital = row.attributeValue.ToString();
                                        }
                                    }
                                    // Each count is a separate attribute; no total is checked
                                    // against its parts, such as consultants plus surgeons.
                                    if (row.attributeName == "Number of Doctors")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Number_of_Doctors = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Total number of Full time doctors with qualification approved by MCI")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Total_number_of_Full_time_doctors_with_qualification_approved_by_MCI = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Number of consultants")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Number_of_consultants = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Number of surgeons or interventionists")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Number_of_surgeons_or_interventionists = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Total number of qualified nurses in the hospital")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Total_number_of_qualified_nurses_in_the_hospital = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Total number of ICU beds in the hospital")
                                    {
                                        // From here through Website Link only null is rejected, so
                                        // an empty string is stored and replaces any earlier
                                        // value. For example, sets holding "40" and then "" leave
                                        // Total_number_of_ICU_beds_in_the_hospital as "".
                                        if (row.attributeValue != null)
                                        {
                                            // Assigned without ToString, which gives the same
                                            // result because the value is already a string.
                                            details.Total_number_of_ICU_beds_in_the_hospital = row.attributeValue;
                                        }
                                    }

                                    if (row.attributeName == "Number of doctors (with Qualification of MBBS/MD) exclusively available for ICU")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.Number_of_doctors_with_Qualification_of_MBBS_MD_exclusively_available_for_ICU = row.attributeValue.ToString();
                                        }
                                    }
                                    // Matched by its full sentence-long name, so any change in
                                    // wording or spacing from the sender leaves the field null.
                                    if (row.attributeName == "Number of qualified nurses available exclusively in the ICU taking all the shifts together")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.Number_of_qualified_nurses_available_exclusively_in_the_ICU_taking_all_the_shifts_together = row.attributeValue.ToString();
                                        }
                                    }
                                    // The whole name, parentheses included, must match exactly.
                                    if (row.attributeName == "Accreditation received by the Hospital(there should be upload available for certificates in case needed in future)")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.Accreditation_received_by_the_Hospital_there_should_be_upload_available_for_certificates_in_case_needed_in_future = row.attributeValue.ToString();
                                        }
                                    }
                                    // Ratios are copied as text and are not computed from the bed,
                                    // doctor or nurse counts above.
                                    if (row.attributeName == "Doctor-Bed Ratio")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.DOCTOR_BED_RATIO = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Doctor-Bed Ratio In ICU")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.DOCTOR_BED_RATIO_IN_ICU = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Nurse-Bed Ratio")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.NURSE_BED_RATIO = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Nurse-Bed Ratio In ICU")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.NURSE_BED_RATIO_IN_ICU = row.attributeValue.ToString();
                                        }
                                    }
                                    // Admission times, discharge times and lengths of stay pass
                                    // through as sent; no unit or format is checked.
                                    if (row.attributeName == "Average Admission Time")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.AVERAGE_Admission_Time = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average Discharge Time")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.AVERAGE_DISCHARGE_TIME = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average Length of Stay For Medical Cases")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.AVERAGE_LENGTH_OF_STAY_A_LOS_FOR_MEDICAL_CASES = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average Length of Stay For Surgical Cases")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.AVERAGE_LENGTH_OF_STAY_A_LOS_FOR_SURGICAL_CASES = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "C-Section Rate")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.CSECTION_RATE = row.attributeValue.ToString();
                                        }
                                    }
                                    // Website Link is the last field in this pass that accepts an
                                    // empty value.
                                    if (row.attributeName == "Website Link")
                                    {
                                        if (row.attributeValue != null)
                                        {
                                            details.Website_Link = row.attributeValue.ToString();
                                        }
                                    }
                                    // Feedback counts and rating averages go back to the non-empty
                                    // rule, so an empty value keeps an earlier one.
                                    if (row.attributeName == "Count of customer given feedback")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Count_of_customer_given_feedback = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average of hygiene environment ratings")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_of_hygiene_environment_ratings = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average of nurse communication ratings")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_of_nurse_communication_ratings = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average of doctor communication ratings")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_of_doctor_communication_ratings = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average of hospital staff communication ratings")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_of_hospital_staff_communication_ratings = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average of Other services Rating")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_of_Other_services_Rating = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "Average customer feedback")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.Average_customer_feedback = row.attributeValue.ToString();
                                        }
                                    }
                                    // Discounts are stored as sent with no percentage parsing, so
                                    // "10%" and "10" both pass through unchanged.
                                    if (row.attributeName == "OPD Consultation Discount")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.OPD_Consultation_discount = row.attributeValue.ToString();
                                        }
                                    }
                                    if (row.attributeName == "OPD Investigation Discount")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.OPD_Investigation_discount = row.attributeValue.ToString();
                                        }
                                    }
                                    // This is the last name tested in this pass; pairs whose names
                                    // are not listed are ignored without error.
                                    if (row.attributeName == "OPD Pharmacy Discount")
                                    {
                                        if (row.attributeValue != null && row.attributeValue != "")
                                        {
                                            details.OPD_Pharmacy_discount = row.attributeValue.ToString();
                                        }
                                    }

                                } 
                            }
                            h++;
                        }
                       
                    }
                    g++;
                }



                // Only the first contact entry is read. A null or empty contactDetails list leaves
                // these fields null.
                if (res_parm.partyDetail.contactDetails != null && res_parm.partyDetail.contactDetails.Count > 0)
                {
                    // pinCode, cityCode and stateCode are declared as strings and are copied
                    // whenever non-null, "" included. HOSPITAL_City and HOSPITAL_State receive the
                    // codes as sent, not names.
                    if (res_parm.partyDetail.contactDetails[0].pinCode != null)
                    {
                        details.HOSPITAL_PIN = res_parm.partyDetail.contactDetails[0].pinCode.ToString();
                    }
                    if (res_parm.partyDetail.contactDetails[0].cityCode != null)
                    {
                        details.HOSPITAL_City = res_parm.partyDetail.contactDetails[0].cityCode.ToString();
                    }
                    if (res_parm.partyDetail.contactDetails[0].stateCode != null)
                    {
                        details.HOSPITAL_State = res_parm.partyDetail.contactDetails[0].stateCode.ToString();
                    }
                    // mobileNumber is typed object, so ToString gives the text form of whatever
                    // JSON value arrived; a JSON number 12345 becomes "12345".
                    if (res_parm.partyDetail.contactDetails[0].mobileNumber != null)
                    {
                        details.HOSPITAL_Mobile = res_parm.partyDetail.contactDetails[0].mobileNumber.ToString();
                    }
                }

                // Only now does the envelope receive the filled record. JavaScriptSerializer then
                // writes every Details property, nulls included, under the "Details" key.
                getparty_RES.Details = details;
                return new JavaScriptSerializer().Serialize(getparty_RES);
              
            }

            catch (Exception)
            {
                // Rethrows the same exception with its stack trace, so dropreq's catch receives it
                // and stores ex.Message on the inbound log row.
                throw;
            }
        }

    }

    /// <summary>
    /// Flat result record whose property names become the JSON keys, so renaming a property changes
    /// the reply callers see. Every property is a string and starts null.
    /// </summary>
    public class Details
    {
        public string Hospital_code { get; set; }
        public string Network_status { get; set; }
        public string Preferred_network_hospital { get; set; }
        public string Hospital_name { get; set; }
        /// <summary>
        /// Holds the comma-separated address join. It is null when partyDetails is empty, and ""
        /// when rows exist but no address part has a value.
        /// </summary>
        public string Hospital_address_city_state_pincode { get; set; }
        public string Total_Bed_strength_of_the_Hospital { get; set; }
        public string Number_of_Doctors { get; set; }
        public string Total_number_of_Full_time_doctors_with_qualification_approved_by_MCI { get; set; }
        public string Number_of_consultants { get; set; }
        public string Number_of_surgeons_or_interventionists { get; set; }
        public string Total_number_of_qualified_nurses_in_the_hospital { get; set; }
        public string Total_number_of_ICU_beds_in_the_hospital { get; set; }
        public string Number_of_doctors_with_Qualification_of_MBBS_MD_exclusively_available_for_ICU { get; set; }
        public string Number_of_qualified_nurses_available_exclusively_in_the_ICU_taking_all_the_shifts_together { get; set; }
        public string Accreditation_received_by_the_Hospital_there_should_be_upload_available_for_certificates_in_case_needed_in_future { get; set; }
        public string DOCTOR_BED_RATIO { get; set; }
        public string NURSE_BED_RATIO { get; set; }
        public string DOCTOR_BED_RATIO_IN_ICU { get; set; }
        public string NURSE_BED_RATIO_IN_ICU { get; set; }
        public string AVERAGE_Admission_Time { get; set; }
        public string AVERAGE_DISCHARGE_TIME { get; set; }
        public string AVERAGE_LENGTH_OF_STAY_A_LOS_FOR_MEDICAL_CASES { get; set; }
        public string AVERAGE_LENGTH_OF_STAY_A_LOS_FOR_SURGICAL_CASES { get; set; }
        public string CSECTION_RATE { get; set; }
        public string Website_Link { get; set; }
        public string Count_of_customer_given_feedback { get; set; }
        public string Average_of_hygiene_environment_ratings { get; set; }
        public string Average_of_nurse_communication_ratings { get; set; }
        public string Average_of_doctor_communication_ratings { get; set; }
        public string Average_of_hospital_staff_communication_ratings { get; set; }
        public string Average_of_Other_services_Rating { get; set; }
        public string Average_customer_feedback { get; set; }
        public string OPD_Consultation_discount { get; set; }
        public string OPD_Investigation_discount { get; set; }
        public string OPD_Pharmacy_discount { get; set; }
        public string QSQrating { get; set; }
        public string Specilisationfilter { get; set; }
        /// <summary>
        /// Holds "Yes", "No" or null; raw values other than Y and N are never stored.
        /// </summary>
        public string Certified_Provider_Network_NABH { get; set; }
        public string Hospitals_not_eligible_for_Cashless_and_Reimbursement { get; set; }
        public string HOSPITAL_Email { get; set; }
        /// <summary>
        /// Taken from the first contact entry, apart from the Zip Code Provider value inside the
        /// joined address.
        /// </summary>
        public string HOSPITAL_PIN { get; set; }
        public string HOSPITAL_City { get; set; }
        public string HOSPITAL_State { get; set; }
        /// <summary>
        /// Copied from partyStatus only when that value is non-empty.
        /// </summary>
        public string HOSPITAL_Status { get; set; }
        public string HOSPITAL_Mobile { get; set; }
        public string HOSPITAL_Std_Code { get; set; }
        public string HOSPITAL_Land_Line_1 { get; set; }
        public string HOSPITAL_Land_Line_2 { get; set; }
        public string HOSPITAL_Longitude { get; set; }
        public string HOSPITAL_Latitude { get; set; }
        /// <summary>
        /// Set only from a non-empty Customer Rating Details pair on a row's single attributes,
        /// never from the multi-set pairs.
        /// </summary>
        public string Customer_Rating_Details { get; set; }
    }
}
