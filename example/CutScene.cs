using UnityEngine;

/// <summary>
/// Build index 50 (the intro, into level 1) and 25 (into Act 2's level 26): the cutscene's
/// animator, music and destination, its slide sound and a Next button.
/// </summary>
public static class CutScene
{
    public static void Build(int destination)
    {
        Kit.MainCamera(5);

        GameObject slides = Kit.Make("Cutscene", null);
        Animator animator = slides.AddComponent<Animator>();
        Kit.Set(slides.AddComponent<CutSceneAnimationEvent>(), "SlideSFX", Kit.Sound("Slide Sound", slides.transform));

        CutSceneManager manager = Kit.Make<CutSceneManager>("Cut Scene Manager", null);
        Kit.Set(manager, "levelDestination", destination);
        Kit.Set(manager, "cutSceneAnimator", animator);
        Kit.Set(manager, "BGMCutscene", Kit.Sound("Cutscene Music", manager.transform));
        Kit.Button("Next", Kit.Make("Canvas", null).transform, manager.NextCutscene);
    }
}
