using System;

public static class FileService
{
    public static string CountSize(int size)
    {
        throw new NotImplementedException("#5");
    }
}
