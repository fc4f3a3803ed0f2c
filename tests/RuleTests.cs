// The rules that the jobs rest on, each test a fault it would catch.
using System.Linq;
using System.Threading;
using NSGameDificult;
using NSThreadCustom;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Theory]
    [InlineData(3)]
    [InlineData(60)]
    public void EveryTableALevelMakesClearsDownToOneNode(int level)
    {
        Scenes.Start("gameModeHistory");
        Player.Frames(2);
        for (int i = 0; i < 10; i++)
        {
            Play.Component<clsLevelsManager>().mtdLoadLevelIndex(level);
            Player.Frames(1);
            // For level 3 a table holds 2 to 5 nodes; for level 60 the cap of 16 applies, giving 2
            // to 16.
            Assert.InRange(Play.Nodes().Count, 2, System.Math.Min(level + 2, 16));
            // Each load must be solvable. A new seen set is passed each time because Solve records
            // every table it visits and returns null on a repeat.
            Assert.NotNull(Play.Solve(Play.Nodes().Select(n => ((Vector2)n.transform.position, (int)n._nodeColor)).ToList(), new System.Collections.Generic.HashSet<string>()));
        }
    }

    [Fact]
    public void TheUndoCountNeverPassesTen()
    {
        Scenes.Start("gameModeTimeTrial");
        Player.Frames(5);
        // Eleven cleared tables reach level 11 while the undo count stops at 10.
        for (int i = 0; i < 11; i++) Play.ClearTable();
        Assert.Equal(11, Play.Profile._levelIndexModeTimeTrial);
        Assert.Equal("10", Play.Text("textReturnCount"));
    }

    class Work : clsAbstractThread
    {
        /// <summary>
        /// mainThread is read when AddComponent builds the component on the test's thread, which is
        /// also the thread that runs the frames.
        /// </summary>
        public int mainThread = Thread.CurrentThread.ManagedThreadId, workThread, finishThread;
        public bool workDoneAtFinish;
        public void Run() => mtdExecuteNewThread(threadIndex.thread2, ThreadPriority.Normal, "argument");
        protected override void mtdExecuteThread1(object[] arguments) { }
        protected override void mtdExecuteThread2(object[] arguments)
        {
            // The 50 ms sleep keeps the work running past the first frame, so the check after one
            // frame finds no finish yet.
            Thread.Sleep(50);
            workThread = Thread.CurrentThread.ManagedThreadId;
        }
        protected override void OnThread1Finish() { }
        protected override void OnThread2Finish()
        {
            finishThread = Thread.CurrentThread.ManagedThreadId;
            // This is true only if the work had set its thread id before the finish ran.
            workDoneAtFinish = workThread != 0;
        }
    }

    [Fact]
    public void AThreadsFinishRunsOnTheMainThreadAfterItsWork()
    {
        Scenes.Start("home");
        Work work = new GameObject("work").AddComponent<Work>();
        work.Run();
        Player.Frames(1);
        Assert.Equal(0, work.finishThread);
        Play.RunUntil(() => work.finishThread != 0, 100);
        // The finish must run on the frame thread and the work on another thread.
        Assert.Equal(work.mainThread, work.finishThread);
        Assert.NotEqual(work.mainThread, work.workThread);
        Assert.True(work.workDoneAtFinish);
    }
}
