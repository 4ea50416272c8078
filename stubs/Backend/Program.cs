// 经销商后台替身的命令行入口：Backend.exe 端口 [数据目录] [salt]
// 端口为 0 时取空闲端口；启动后第一行输出本服务地址。数据目录放 accounts.json 和 data/，默认是程序所在目录；salt 默认 ""（客户端 HOST 模式）。
using System;
using System.Threading;

namespace Stubs.Backend
{
    /// <summary>
    /// Starts the server from the arguments, prints its Url, then blocks forever.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("用法: Backend.exe 端口 [数据目录] [salt]");
                return;
            }
            var server = new BackendServer(port, args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory, args.Length > 2 ? args[2] : "").Start();
            Console.WriteLine("listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
