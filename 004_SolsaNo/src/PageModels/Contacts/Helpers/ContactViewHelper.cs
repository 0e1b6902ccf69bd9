/*
 * Builds the contact view helpers and provides LINQ extensions over contacts. These extensions
 * look up a helper by view type, sort contacts by name, group them under a first-letter key, and
 * keep only the contacts that appear in a group's member list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolsaNo.Helpers;
using SolsaNo.Models;
using SolsaNo.PageModels.Contacts.Helpers.Interface;
using SolsaNo.PageModels.Groups;
using SolsaNo.Services.Interfaces;
using TochiCoreApi.Dtos.Dtos;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts.Helpers
{
	internal static class ContactViewHelper
	{
		public static IEnumerable<IContactViewHelper> GetContactViewHelpers(IContactService contactService,
			IContactGroupService contactGroupService,
			ILocalSettings localSettings,
			Action propertyChanged)
		{
			// Get returns the first helper whose IsMatch accepts the view, so this order decides
			// which helper wins if two of them match.
			return new List<IContactViewHelper>
			{
				new ContactViewAllHelper(contactService, localSettings, propertyChanged),
				new ContactViewGroupsHelper(contactGroupService, localSettings, propertyChanged)
			};
		}

		public static IContactViewHelper Get(this IEnumerable<IContactViewHelper> helpers, ContactView viewType)
		{
			// A null helper list yields null instead of throwing.
			if (helpers == null) return null;

			return helpers.FirstOrDefault(x => x.IsMatch(viewType));
		}

		public static IEnumerable<Contact> SortByFirstName(this IEnumerable<Contact> contacts)
		{
			// Orders by FirstName, breaking ties by LastName, with a CaseInsensetiveComparer used
			// for both keys.
			return contacts
				.OrderBy(x => x.FirstName, new CaseInsensetiveComparer())
				.ThenBy(x => x.LastName, new CaseInsensetiveComparer());
		}

		public static IEnumerable<IGrouping<string, Contact>> GroupByName(this IEnumerable<Contact> contacts)
		{
			try
			{
				return contacts
					.SortByFirstName()
					.GroupBy(x =>
					{
						// The key is the uppercased first character of FirstName, falling back to
						// LastName. For example, an empty first name with the last name "smith"
						// gives "S", and a contact with neither name gets the key "".
						char firstChar = default(char);
						if (!string.IsNullOrEmpty(x.FirstName))
						{
							firstChar = x.FirstName[0];
						}
						else if (!string.IsNullOrEmpty(x.LastName))
						{
							firstChar = x.LastName[0];
						}
						return firstChar != default(char) ? firstChar.ToString().ToUpper() : string.Empty;
					}, (key, val) => new Grouping<string, Contact>(key, val));
			}
			catch (Exception e)
			{
				// A null contacts argument fails while the query is built and returns null here.
				// Because the query is deferred, errors raised during grouping reach the caller
				// when it enumerates the result.
				return null;
			}
		}

		public static IEnumerable<Contact> GetContactGroupMembers(this IEnumerable<Contact> contacts, IEnumerable<ContactGroupMemberDto> members)
		{
			try
			{
				// Keeps the contacts whose Id equals some member's ContactId, in contacts order. A
				// contact matched by two members appears twice.
				return contacts.Join(members, x => x.Id, x => x.ContactId, (o,i) => o);
			}
			catch (Exception e)
			{
				return null;
			}
		}
	}
}
