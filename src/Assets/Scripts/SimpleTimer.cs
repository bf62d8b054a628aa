/*
 * Measures wall-clock milliseconds with DateTime.Now and supports pause and resume; start() must
 * come first or reading elapsed time throws.
 */
using System;
using UnityEngine;

public class SimpleTimer
{
    DateTime StartTime;
    DateTime LastTime;
    bool running;

    double pausedTime = 0;
    bool paused = false;
    DateTime pauseTime;

    public double ElapsedTime
    {
        get
        {
            return getElapsedTime();
        }
    }


    public void start()
    {
        StartTime = DateTime.Now;
        running = true;
    }

    public void restart()
    {
        start();
    }

    public double getElapsedTime()
    {
        if (!running)
            throw new Exception("SimpleTimer not running! Must call start() prior to querying the Elapsed Time.");
        if (paused)
            return (this.pauseTime - this.StartTime).TotalMilliseconds;
        LastTime = DateTime.Now;

        return (LastTime - StartTime).TotalMilliseconds;
    }

    public double GetElapsedTimeAndRestart()
    {
        double returnTime = getElapsedTime();
        restart();
        return returnTime;
    }

    public void makeInactive()
    {
        // From here getElapsedTime throws until start() runs again.
        running = false;
    }

    public bool isRunning()
    {
        return running;
    }

    public void pause()
    {
        pauseTime = DateTime.Now;
        paused = true;
    }

    public void resume()
    {
        // Moves the start forward by the paused span so it isn't counted: start at 0 s, pause at 3
        // s, resume at 5 s gives StartTime 2 s, so at 6 s the reading is 4000 ms.
        if (paused) StartTime += DateTime.Now - pauseTime;
        paused = false;
    }
}
