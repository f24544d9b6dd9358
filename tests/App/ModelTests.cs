/*
 * Checks Part ordering and merging in a PartCollection, and that change tracking follows a newly
 * assigned rest bar collection of a job and a part put into a collection through its indexer.
 * StateId serves as the change marker: each test reads it, makes a change, and compares.
 */
using System.Linq;
using Optimist.Class;
using Optimist.Class.Project;
using OptimistCore;
using Xunit;

namespace Optimist.Tests.App
{
    // Serial with the other tests that start the application.
    [Collection("Trial")]
    public class ModelTests
    {
        [Fact]
        public void TaggedAndUntaggedPartsCompareConsistentlyAndEqualOnesMerge()
        {
            var tagged = new Part { Length = 100, Quantity = 1, Tag = "A" };
            var untagged = new Part { Length = 100, Quantity = 1 };
            // The comparison is antisymmetric: tagged against untagged is the negative of untagged
            // against tagged.
            Assert.Equal(-untagged.CompareTo(tagged), tagged.CompareTo(untagged));

            var parts = new PartCollection();
            parts.Add((IPart)tagged);
            parts.Add((IPart)untagged);
            parts.Add((IPart)new Part { Length = 100, Quantity = 2, Tag = "A" });
            // The two tagged pieces of 100 merge (1 + 2 = 3), the untagged one stays apart, giving
            // quantities 1 and 3 once sorted.
            Assert.Equal(new[] { 1, 3 }, parts.CreateCompressed().Select((IPart p) => p.Quantity).OrderBy(q => q));
        }

        [Fact]
        public void EditsOfAnAssignedRestBarCollectionReachTheJob()
        {
            IJob job = ProjectFileTests.CreateApplication().Project.AddNewJob("Rest");
            var old = job.RestBars;
            job.RestBars = new RestBarCollection();
            // The baseline: optimised, not dirty, with its StateId taken after both.
            job.IsOptimized = true;
            job.ResetDirty();
            int state = job.StateId;

            // The replaced collection no longer reaches the job: adding to it leaves StateId as it
            // was.
            old.Add(new RestBar { Length = 300, Quantity = 1 });
            Assert.Equal(state, job.StateId);
            // Adding to the assigned collection clears IsOptimized, marks the job dirty and
            // changes StateId.
            job.RestBars.Add(new RestBar { Length = 300, Quantity = 1 });
            Assert.False(job.IsOptimized);
            Assert.True(job.IsDirty);
            Assert.NotEqual(state, job.StateId);
        }

        [Fact]
        public void APartReplacedThroughTheIndexerIsWatchedInsteadOfTheOldOne()
        {
            var parts = new PartCollection();
            var old = new Part { Length = 100, Quantity = 1 };
            var replacement = new Part { Length = 200, Quantity = 1 };
            parts.Add((IPart)old);
            int state = parts.StateId;

            // Replacing through the indexer counts as a change.
            parts[0] = replacement;
            Assert.NotEqual(state, parts.StateId);
            state = parts.StateId;
            // Edits of the removed part no longer reach the collection, those of its replacement
            // do.
            old.Length = 150;
            Assert.Equal(state, parts.StateId);
            replacement.Length = 250;
            Assert.NotEqual(state, parts.StateId);
        }
    }
}
