/*
 * Carries extraction settings as public read-write auto-properties; unset flags default to false,
 * and unset strings and the extension list default to null.
 */
using System.Collections.Generic;

namespace RenbeRix
{
	public class SerializableExtractValuesForOutlook
	{
		public bool b_FreeVersion
		{
			get;
			set;
		}

		public bool b_ProcessEmail
		{
			get;
			set;
		}

		public bool b_ProcessContact
		{
			get;
			set;
		}

		public bool b_ProcessCalendar
		{
			get;
			set;
		}

		public bool b_ProcessTask
		{
			get;
			set;
		}

		public bool b_ProcessJournal
		{
			get;
			set;
		}

		public bool b_ProcessTo
		{
			get;
			set;
		}

		public bool b_ProcessCc
		{
			get;
			set;
		}

		public bool b_ProcessBcc
		{
			get;
			set;
		}

		public bool b_ProcessFrom
		{
			get;
			set;
		}

		public bool b_SkipEmptyFolder
		{
			get;
			set;
		}

		public bool b_SaveWithoutExtension
		{
			get;
			set;
		}

		public bool b_LogReport
		{
			get;
			set;
		}

		public string str_DestinationPath
		{
			get;
			set;
		}

		public string str_TempFolderPath
		{
			get;
			set;
		}

		public string str_ChoosedType
		{
			get;
			set;
		}

		public string str_SaveFormat
		{
			get;
			set;
		}

		public string str_NodeFullPath
		{
			get;
			set;
		}

		public bool b_ExtensionFilter
		{
			get;
			set;
		}

		/// <summary>
		/// b_ExtensionFilterInclude and b_ExtensionFilterExclude are independent booleans, so both
		/// can be true at once; nothing here makes them exclusive.
		/// </summary>
		public bool b_ExtensionFilterInclude
		{
			get;
			set;
		}

		public bool b_ExtensionFilterExclude
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike NodeModel.Children, this list has no initializer, so it is null until assigned
		/// and must be created before entries are added.
		/// </summary>
		public List<string> strArr_ExtensionFilter
		{
			get;
			set;
		}

		public bool b_ExtractWithinHerarchy
		{
			get;
			set;
		}
	}
}
