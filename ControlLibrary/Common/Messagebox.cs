/*
 * Reports an error in the console program by writing its message as one line to standard error.
 */
using System;

namespace ControlLibrary.Common
{
    /// <summary>
    /// 消息框：控制台程序中写到标准错误
    /// </summary>
    public static class Messagebox
    {
        public static void ShowError(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
