using System.Linq;
using BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels;
using Xunit;

namespace BrareTra.Tests
{
    public class ClientStatusDeployTests
    {
        [Fact]
        public void RepointRequestIsValidatedBeforeItIsSent()
        {
            var viewModel = new RepointClientWindowViewModel { ServicesUrl = "printserver/Services" };
            bool closed = false;
            viewModel.RequestClose += (s, e) => closed = true;

            viewModel.ChangeCommand.Execute();
            Assert.False(closed);
            Assert.Equal("The server address cannot contain \"/\".", viewModel.CurrentErrors.Single());

            viewModel.ServicesUrl = "printserver";
            viewModel.ChangeCommand.Execute();
            Assert.True(closed);
            Assert.True(viewModel.DialogSuccess);
            Assert.Empty(viewModel.CurrentErrors);
        }
    }
}
