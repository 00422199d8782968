namespace iTuner
{
    /// <summary>
    /// One connected USB disk, the element type of UsbDiskCollection.
    /// </summary>
    public class UsbDisk
    {
    }
}
