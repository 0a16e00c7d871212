/*
 * A message with a type and a list of PrinterObj entries.
 */
using System.Collections.Generic;

namespace VelveTia.BO
{
    public class PrinterList
    {
        public string MsgType { get; set; }
        public List<PrinterObj> Printers { get; set; }
    }
}
