using UnityEngine;
using Xunit;

public class Act2QuestionTextTests : EngineTest
{
    [Fact]
    public void MeteorCloneShowsSubtractionNeverNegative()
    {
        GameObject meteor = Engine.Prefab("Meteor");
        meteor.AddComponent<SpriteRenderer>();
        GameObject sum = new GameObject("Sum");
        sum.transform.parent = meteor.transform;
        sum.AddComponent<Renderer>();
        sum.AddComponent<TextMesh>();
        sum.AddComponent<Act2QuestionText>();

        GameObject clone = Object.Instantiate(meteor, new Vector3(0, 3, 0), Quaternion.identity);
        Engine.RunFrame();
        Act2QuestionText question = clone.transform.GetChild(0).GetComponent<Act2QuestionText>();
        question.randomOperator = 1;
        question.randomNumberLeft = 3;
        question.randomNumberRight = 8;
        Engine.RunFrame();

        Assert.Same(question, Act2QuestionText.instance);
        Assert.Equal("8 - 3", clone.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(5, question.summary);
    }
}
