using System;
using System.Collections.Generic;

/// <summary>Commands queued to run between turns.</summary>
public class CommandQueue
{
    private readonly Queue<Action> commands = new Queue<Action>();

    public void AddCommand(Action cmd)
    {
        commands.Enqueue(cmd);
    }

    /// <summary>Runs the queued commands in order.</summary>
    public void RunAll()
    {
        while (commands.Count > 0)
            commands.Dequeue()();
    }
}
