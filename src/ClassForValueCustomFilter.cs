namespace RenbeRix
{
    /// <summary>
    /// The custom export filter as CustomFilter sets it and the export engines read it: one criteria
    /// object per item kind, with a flag per kind telling whether that kind is filtered at all.
    /// </summary>
    public static class ClassForValueCustomFilter
    {
        public static bool M_FilterApplied = false;
        public static bool M_FilterStatusEmail = false;
        public static bool M_FilterStatusContact = false;
        public static bool M_FilterStatusCalendar = false;
        public static bool M_FilterStatusTask = false;
        public static SerializableMailMapiFilter MailFilter = new SerializableMailMapiFilter();
        public static SerializableContactMapiFilter ContactFilter = new SerializableContactMapiFilter();
        public static SerializableCalendarMapiFilter CalendarFilter = new SerializableCalendarMapiFilter();
        public static SerializableTaskMapiFilter TaskFilter = new SerializableTaskMapiFilter();
    }
}
