using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Graphics that are not meant to be drawn. Useful as raycast targets without overdraw.
/// </summary>

public class NonDrawingGraphic : Graphic
{
    public NonDrawingGraphic()
    {
    }

    /// <summary>
    /// Empty overrides keep the graphic from ever being rebuilt, so it takes raycasts but draws
    /// nothing.
    /// </summary>
    public override void SetMaterialDirty() { }

    public override void SetVerticesDirty() { }

    /// Probably not necessary since the chain of calls `Rebuild()`->`UpdateGeometry()`->`DoMeshGeneration()`->`OnPopulateMesh()` won't happen; so here really just as a fail-safe.
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Clearing leaves the mesh with no vertices if a rebuild does happen.
        vh.Clear();
    }
}
