/*
 * Checks the event manager's listener bookkeeping with one listener that counts its runs.
 */
using UnityEngine.Events;
using Xunit;

public class EventBusTests
{
    [Fact]
    public void ListenersRunOncePerAddAndStopWhenRemoved()
    {
        int runs = 0;
        UnityAction listener = () => runs++;
        // Adding it twice makes one BUY trigger run it twice; a single removal then silences both,
        // and NO_MONEY never runs it.
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, listener);
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, listener);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.BUY);
        Assert.Equal(2, runs);

        LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.BUY, listener);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.BUY);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
        Assert.Equal(2, runs);
    }
}
