/*
 * Builds a path of three child points directly through SceneManager, without Program. After one
 * frame it checks that Gizmopathscript lists the children in order, draws a line between each
 * neighbouring pair, and puts a sphere at every point except the first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GizmopathTests
{
    [Fact]
    public void PathGizmoGathersChildPointsInOrderAndDrawsLinesBetweenThem()
    {
        Gizmopathscript path = null;
        var points = new Transform[3];
        SceneManager.BuildScene = _ =>
        {
            path = new GameObject("Path").AddComponent<Gizmopathscript>();
            for (int i = 0; i < 3; i++)
            {
                points[i] = new GameObject("Point " + i).transform;
                points[i].position = new Vector3(i, 0, 2 * i);
                points[i].SetParent(path.transform);
            }
        };
        SceneManager.LoadScene(1);
        // This one Frame loads the pending scene and also runs Start and the gizmo pass, so both
        // the gathering and the drawing must happen within the first frame.
        EngineLoop.Frame();

        Assert.Equal(points, path.path_objs);
        Assert.Equal(new[] { (points[0].position, points[1].position), (points[1].position, points[2].position) }, Gizmos.lines);
        Assert.Equal(new[] { points[1].position, points[2].position }, Gizmos.spheres.ConvertAll(s => s.center));
    }
}
