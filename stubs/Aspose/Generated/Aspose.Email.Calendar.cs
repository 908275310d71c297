// Stand-in for Aspose.Email.Calendar (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Mbox;
namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics,
        Msg,
    }
}
