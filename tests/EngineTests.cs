using System.Collections;
using UnityEngine;
using Xunit;

// The engine stand-in runs first-commit MonoBehaviours as Unity would.
[Collection("engine")]
public class EngineTests
{
    public EngineTests()
    {
        Frame.Clear();
    }

    [Fact]
    public void LotteryEffectTurnsItselfOffOnceItsParticlesStop()
    {
        GameObject effect = new GameObject("effect_get");
        GameObject child = new GameObject("spark");
        child.transform.SetParent(effect.transform);
        ParticleSystem particles = child.AddComponent<ParticleSystem>();
        particles.loop = true;
        particles.Play();
        effect.AddComponent<LotteryEffectCtr>();

        Frame.Run(1f);
        Assert.True(effect.activeSelf);

        particles.Stop();
        Frame.Step();
        Assert.False(effect.activeSelf);
    }

    class Counter : MonoBehaviour
    {
        public int awake, start, updates, disabled;
        public string log = "";

        void Awake() { awake++; }
        void Start() { start++; }
        void Update() { updates++; }
        void OnDisable() { disabled++; }

        public IEnumerator Waits()
        {
            log += "a";
            yield return new WaitForSeconds(0.5f);
            log += "b";
            yield return StartCoroutine(Inner());
            log += "d";
        }

        IEnumerator Inner()
        {
            yield return null;
            log += "c";
        }
    }

    [Fact]
    public void LifeCycleFollowsActiveState()
    {
        GameObject go = new GameObject("unit");
        go.SetActive(false);
        Counter c = go.AddComponent<Counter>();
        Frame.Step();
        Assert.Equal(0, c.awake);

        go.SetActive(true);
        Frame.Step();
        Frame.Step();
        Assert.Equal((1, 1, 2), (c.awake, c.start, c.updates));

        go.SetActive(false);
        Frame.Step();
        Assert.Equal((1, 2), (c.disabled, c.updates));
    }

    [Fact]
    public void CoroutinesWaitOnScaledTimeAndNestedRoutinesAndStopByName()
    {
        Counter c = new GameObject("unit").AddComponent<Counter>();
        c.StartCoroutine(c.Waits());
        Assert.Equal("a", c.log);

        Time.timeScale = 0.5f;
        for (int i = 0; i < 18; i++) Frame.Step(1f / 30f);
        Assert.Equal("a", c.log);
        Time.timeScale = 1f;
        Frame.Run(0.5f);
        Assert.Equal("abcd", c.log);

        c.log = "";
        c.StartCoroutine("Waits");
        c.StopCoroutine("Waits");
        Frame.Run(1f);
        Assert.Equal("a", c.log);
    }

    [Fact]
    public void InstantiateCopiesTheHierarchyAndRemapsReferences()
    {
        GameObject prefab = new GameObject("item");
        GameObject label = new GameObject("Label_num");
        label.transform.SetParent(prefab.transform);
        label.AddComponent<UILabel>().text = "7";
        LotteryEffectCtr ctr = prefab.AddComponent<LotteryEffectCtr>();
        ctr.partics = new[] { label.AddComponent<ParticleSystem>() };

        GameObject copy = Object.Instantiate(prefab);

        Assert.NotSame(prefab, copy);
        Transform copiedLabel = copy.transform.Find("Label_num");
        Assert.Equal("7", copiedLabel.GetComponent<UILabel>().text);
        Assert.Same(copiedLabel.GetComponent<ParticleSystem>(), copy.GetComponent<LotteryEffectCtr>().partics[0]);
    }

    [Fact]
    public void PlaceholderPrefabAnswersMissingChildrenAndComponents()
    {
        GameObject panel = Object.Instantiate(Resources.Load<GameObject>("UI/NoSuchPanel"));
        Transform button = panel.transform.Find("Button_sure/Label");
        Assert.NotNull(button);
        Assert.NotNull(button.GetComponent<UILabel>());
        Assert.Null(new GameObject("plain").transform.Find("missing"));
    }

    [Fact]
    public void DestroyedObjectsEqualNull()
    {
        GameObject go = new GameObject("gone");
        Object.Destroy(go);
        Assert.True(go == null);
        Assert.Null(GameObject.Find("gone"));
    }
}
