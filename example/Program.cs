// The start: builds scenes 0 and 1, loads scene 0 and plays it from standard input (see README.md).
using System;

Host.Run(Console.In, Console.Out);
