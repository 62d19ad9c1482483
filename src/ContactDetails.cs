/*
 * Holds a contact email and phone and converts them to a string-keyed dictionary for a database
 * update.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ContactDetails
{

	public string contactEmail;
	public string contactPhone;

    public ContactDetails(string contactEmail, string contactPhone)
    {
        this.contactEmail = contactEmail;
        this.contactPhone = contactPhone;
    }


    /// <summary>
    /// Keys match the field names, so the stored children are contactEmail and contactPhone.
    /// </summary>
    public Dictionary<string, System.Object> ToDictionary()
    {
		
		return new Dictionary<string, System.Object>(){
			
            {"contactEmail", contactEmail},{"contactPhone", contactPhone}

        };
    }

}
