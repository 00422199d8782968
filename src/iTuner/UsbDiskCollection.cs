/*
 * A list of UsbDisk items with only a parameterless constructor.
 */
using System.Collections.Generic;

namespace iTuner
{
    public class UsbDiskCollection : List<UsbDisk>
    {
        public UsbDiskCollection()
            :base()
        {
        } 
    }
}
