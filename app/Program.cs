// The start: what the engine and the Android host would do for the game, nothing of the game itself.
// It builds the scene (SceneBuilder), runs the frame loop on the real clock (about 60 frames a
// second) until standard input ends, and executes the commands read from standard input between
// frames (Commands). Debug.Log lines reach standard output as they come (the engine stand-in prints
// them), and so does every call into the host (the AndroidJavaObject stand-in prints them).
//
// Options:
//   --server URL   the content server's address (NetworkManager.ServerUrl), default http://127.0.0.1:8765
//   --host FILE    the host settings: a JSON object of answers for the host's value-returning Java
//                  methods (AndroidJavaObject.HostAnswers), default app/host.json
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace VeltaTia.App
{
    public static class Program
    {
        const double FrameTime = 1.0 / 60.0;

        // Unity's default maximum delta time: a long stall counts as a third of a second.
        const double MaxDeltaTime = 1.0 / 3.0;

        public static int Main(string[] args)
        {
            string server = "http://127.0.0.1:8765";
            string hostFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--server" && i + 1 < args.Length)
                {
                    server = args[++i];
                }
                else if (args[i] == "--host" && i + 1 < args.Length)
                {
                    hostFile = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: VeltaTia.App [--server URL] [--host FILE]");
                    return 2;
                }
            }

            hostFile = hostFile ?? DefaultHostFile();
            try
            {
                HostSettings.Load(hostFile);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot read the host settings " + hostFile + ": " + e.Message);
                return 2;
            }
            NetworkManager.ServerUrl = server;
            Console.WriteLine("server " + server + ", host settings " + hostFile);

            SceneBuilder.Build();
            Run(Console.In);
            return 0;
        }

        /// <summary>
        /// app/host.json from the repository's root, else the copy beside the program.
        /// </summary>
        static string DefaultHostFile()
        {
            string inRepo = Path.Combine("app", "host.json");
            if (File.Exists(inRepo))
            {
                return inRepo;
            }
            return Path.Combine(AppContext.BaseDirectory, "host.json");
        }

        /// <summary>
        /// The frame loop: after the scene's first frame, between two frames it executes the
        /// commands that have arrived (a `wait`, a `key` or a pointer event holds the following
        /// commands back until its frames have run), then steps one frame by the real time elapsed.
        /// It ends when the input has ended and every command has been executed.
        /// </summary>
        static void Run(TextReader input)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Commands commands = new Commands(Console.Out);
            // The scene's first frame (the Starts) runs before the host's first message.
            Engine.Step((float)FrameTime);
            Stopwatch clock = Stopwatch.StartNew();
            double last = clock.Elapsed.TotalSeconds;
            double next = last;
            while (true)
            {
                string command;
                while (!commands.Waiting(clock.Elapsed.TotalSeconds) && lines.TryTake(out command))
                {
                    commands.Execute(command, clock.Elapsed.TotalSeconds);
                }
                if (lines.IsCompleted && !commands.Waiting(clock.Elapsed.TotalSeconds))
                {
                    break;
                }

                double now = clock.Elapsed.TotalSeconds;
                float deltaTime = (float)Math.Min(Math.Max(now - last, 0.0), MaxDeltaTime);
                last = now;
                try
                {
                    Engine.Step(deltaTime);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + e);
                }
                commands.FrameDone();

                next += FrameTime;
                double sleep = next - clock.Elapsed.TotalSeconds;
                if (sleep > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(sleep));
                }
                else
                {
                    next = clock.Elapsed.TotalSeconds;
                }
            }
        }
    }
}
