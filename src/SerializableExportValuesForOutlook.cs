/*
 * Carries export settings as public read-write auto-properties with an implicit parameterless
 * constructor. Any property left unset keeps its type default: flags are false, i_SplitAt and
 * i_NamingConvensionIndex are 0, strings are null and both dates are DateTime.MinValue.
 */
using System;

namespace RenbeRix
{
	public class SerializableExportValuesForOutlook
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

		public bool b_SkipEmptyFolder
		{
			get;
			set;
		}

		public bool b_ExcludeExtension
		{
			get;
			set;
		}

		public bool b_EmbeddAttachment
		{
			get;
			set;
		}

		public bool b_AttachmentAsPDF
		{
			get;
			set;
		}

		public bool b_SplitPST
		{
			get;
			set;
		}

		public bool b_LogReport
		{
			get;
			set;
		}

		public bool b_SaveAttachment
		{
			get;
			set;
		}

		public bool b_SaveAsICS
		{
			get;
			set;
		}

		public bool b_SaveAsVCF
		{
			get;
			set;
		}

		public bool b_FilterApplied
		{
			get;
			set;
		}

		public bool b_FilterStatusEmail
		{
			get;
			set;
		}

		public bool b_FilterStatusContact
		{
			get;
			set;
		}

		public bool b_FilterStatusCalendar
		{
			get;
			set;
		}

		public bool b_FilterStatusTask
		{
			get;
			set;
		}

		public bool b_SaveItemSeparately
		{
			get;
			set;
		}

		/// <summary>
		/// Holds whatever number is assigned; nothing here checks its range, so a stored 0 looks
		/// the same as an unset value.
		/// </summary>
		public int i_SplitAt
		{
			get;
			set;
		}

		public int i_NamingConvensionIndex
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

		public string str_NodeFullPath
		{
			get;
			set;
		}

		public bool b_FilterAppliedSel
		{
			get;
			set;
		}

		public bool b_FilterFrom
		{
			get;
			set;
		}

		public bool b_FilterTo
		{
			get;
			set;
		}

		/// <summary>
		/// The two date bounds are stored apart from the b_FilterFrom and b_FilterTo flags; nothing
		/// here ties a date to its flag or keeps From before To.
		/// </summary>
		public DateTime dt_FilterFrom
		{
			get;
			set;
		}

		public DateTime dt_FilterTo
		{
			get;
			set;
		}
	}
}
