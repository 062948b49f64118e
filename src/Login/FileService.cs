public static class FileService
{
    /// <summary>A byte count for people: "512B", "12.3KB", "1.5MB".</summary>
    public static string CountSize(int size)
    {
        if (size < 1024)
            return size + "B";
        if (size < 1024 * 1024)
            return (size / 1024f).ToString("0.#") + "KB";
        return (size / 1024f / 1024f).ToString("0.#") + "MB";
    }
}
