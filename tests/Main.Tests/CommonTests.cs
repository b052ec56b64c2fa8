/*
 * Checks that a message collection stays successful with info and warning messages, and turns
 * unsuccessful once one error is added, counting exactly that error.
 */
using Common;
using Xunit;

namespace Main.Tests
{
    public class CommonTests
    {
        [Fact]
        public void MessageCollection_FailsOnlyOnceAnErrorIsAdded()
        {
            MessageCollectionType messages = new MessageCollectionType();
            messages.AddInfoMessage("started");
            messages.AddWarningMessage("slow");
            Assert.True(messages.IsSuccessful());

            messages.AddErrorMessage("call failed");
            Assert.True(messages.HasErrors());
            Assert.False(messages.IsSuccessful());
            Assert.Equal(1, messages.GetMessageCount(MessageTypeEnum.Error));
        }
    }
}
