using System;
using System.IO;
using TELTATRO.CoreKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class CoreKitTests
	{
		[Fact]
		public void ResourcesUrlResolvesBesideTheProgram()
		{
			string path = new Url("resources:License/LiveHelpId/Public.xml").ToFileSystemPath();
			Assert.Equal(Path.Combine(Url.ResourcesFolder, "License", "LiveHelpId", "Public.xml"), path);
		}
	}
}
