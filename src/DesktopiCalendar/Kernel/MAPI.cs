/*
 * Opens the default mail client's compose window through Simple MAPI. Recipients and attachments
 * are collected with AddRecipientTo and AddAttachment. SendMailPopup copies them into unmanaged
 * arrays, calls MAPISendMail with the logon and dialog flags, and then frees that memory. The
 * private types mirror the native message, recipient and file structures field by field, so their
 * field order and types must not change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// 通过 Simple MAPI 打开默认邮件程序的新邮件窗口
    /// </summary>
    public class MAPI
    {
        /// <summary>
        /// MAPI_LOGON_UI lets MAPI prompt for logon, and MAPI_DIALOG shows the message for editing
        /// rather than sending it at once.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_TO = 1;

        private List<MapiRecipDesc> recipients = new List<MapiRecipDesc>();
        private List<MapiFileDesc> attachments = new List<MapiFileDesc>();

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Declared as a class rather than a struct, so the marshaler passes it by reference,
        /// matching the native pointer argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int entryIdSize;
            public IntPtr entryId;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string pathName;
            public string fileName;
            public IntPtr fileType;
        }

        public void AddAttachment(string file)
        {
            // A position of -1 tells MAPI not to place the attachment inside the body text.
            attachments.Add(new MapiFileDesc { position = -1, pathName = file, fileName = Path.GetFileName(file) });
        }

        public bool AddRecipientTo(string email)
        {
            // Always returns true; the address is given with an SMTP: prefix, and the bare email
            // serves as the display name.
            recipients.Add(new MapiRecipDesc { recipClass = MAPI_TO, name = email, address = "SMTP:" + email });
            return true;
        }

        //弹出邮件窗口，返回 MAPI 错误码（0 为成功）
        public int SendMailPopup(string subject, string body)
        {
            MapiMessage message = new MapiMessage();
            message.subject = subject;
            message.noteText = body;
            message.recipCount = recipients.Count;
            message.recips = ToMemory(recipients);
            message.fileCount = attachments.Count;
            message.files = ToMemory(attachments);
            // The unmanaged arrays are freed only after this call returns, because MAPI reads them
            // during the call.
            int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            FreeMemory<MapiRecipDesc>(message.recips, recipients.Count);
            FreeMemory<MapiFileDesc>(message.files, attachments.Count);
            return result;
        }

        private static IntPtr ToMemory<T>(List<T> items)
        {
            int size = Marshal.SizeOf(typeof(T));
            // One block holds the structures back to back, with element i at ptr + i*size.
            IntPtr ptr = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
                Marshal.StructureToPtr(items[i], ptr + i * size, false);
            return ptr;
        }

        private static void FreeMemory<T>(IntPtr ptr, int count)
        {
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
                Marshal.DestroyStructure(ptr + i * size, typeof(T));
            // DestroyStructure frees the strings marshaled into each element before the block
            // itself is released.
            Marshal.FreeHGlobal(ptr);
        }
    }
}
