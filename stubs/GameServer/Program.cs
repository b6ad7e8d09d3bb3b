using System;

public static class Program
{
    public static void Main(string[] args)
    {
        throw new NotImplementedException("game data and server");
    }
}
