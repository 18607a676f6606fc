/*
 * Checks the ragdoll head's random idle choice and the ragdoll number's sorting layer and text.
 * Each of the 100 idle draws is mirrored into the animator's next_head_idle integer. Over those
 * draws every id from 1 to 6 appears and no other value does.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RagdollHeadTest
{
    [Fact]
    public void HeadPicksIdlesOneToSixAndTheNumberFollowsItsLayer()
    {
        Scene.Load();
        RagdollHead head = Object.FindObjectOfType<RagdollHead>();
        HashSet<int> ids = new HashSet<int>();
        for (int i = 0; i < 100; i++)
        {
            head.SetNextIdleId();
            Assert.Equal(head.state, head.GetComponent<Animator>().GetInteger("next_head_idle"));
            ids.Add(head.state);
        }
        // HashSet equality here means the draws covered exactly 1 to 6, each at least once.
        Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5, 6 }, ids);

        RagdollNumber number = Object.FindObjectOfType<RagdollNumber>();
        Renderer r = number.GetComponent<Renderer>();
        // The number starts on the Ragdoll sorting layer at order 6. UpdateLayer then moves it,
        // and UpdateNumber writes the value as text.
        Assert.Equal(("Ragdoll", 6), (r.sortingLayerName, r.sortingOrder));
        number.UpdateLayer("fatality", 3);
        number.UpdateNumber(7);
        Assert.Equal(("fatality", 3), (r.sortingLayerName, r.sortingOrder));
        Assert.Equal("7", number.GetComponent<TextMesh>().text);
    }
}
