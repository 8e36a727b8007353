/*
 * Builds small trees of value and condition components and checks what they compute: arithmetic
 * over FloatVar leaves, comparisons, logic combinators, string equality, a language check against
 * PlayerPrefs and a screen-ratio check. It also checks actions that answer a "begin" message
 * according to their condition. Components are added through Add and actions are driven through
 * Say before the results are read.
 */
using UnityEngine;
using Xunit;

public class ConditionTests : SceneTest {
    [Fact]
    public void ConditionsAndValues() {
        FloatVar a = Add<FloatVar>();
        a.val = 6;
        FloatVar b = Add<FloatVar>();
        b.val = 2;
        // sum reads 6 + 2 = 8 and product reads sum × b = 8 × 2 = 16, so less (8 < 16) holds at
        // first.
        Plus sum = Add<Plus>();
        sum.v1 = a;
        sum.v2 = b;
        Mutiple product = Add<Mutiple>();
        product.v1 = sum;
        product.v2 = b;
        LessThan less = Add<LessThan>();
        less.v1 = sum;
        less.v2 = product;
        checkLauguageCondiction english = Add<checkLauguageCondiction>();
        english.language = "english";
        And both = Add<And>();
        both.condiction1 = less;
        both.condiction2 = english;
        ActiveOptionAction option = Add<ActiveOptionAction>();
        option.a = new GameObject("a");
        option.b = new GameObject("b");
        option.ActionCondiction = both;
        option.BeginMsgs = new[] { "go" };

        // With the language pref set to english, both is true, so "begin" shows a and hides b.
        PlayerPrefs.SetString("language", "english");
        Say(option, "begin");
        Assert.True(option.a.activeSelf);
        Assert.False(option.b.activeSelf);

        // With b = 0.5, sum becomes 6.5 and product 3.25, so less and therefore both turn false;
        // "go" leaves a shown, while the next "begin" swaps a and b.
        b.val = 0.5f;
        Say(option, "go");
        Assert.True(option.a.activeSelf);
        Say(option, "begin");
        Assert.False(option.a.activeSelf);
        Assert.True(option.b.activeSelf);
    }

    [Fact]
    public void Values_UnsetOperandsReadDefaultAndModTruncates() {
        FloatVar seven = Add<FloatVar>();
        seven.val = 7.9f;
        Minus minus = Add<Minus>();
        minus.v1 = seven;
        // No v2 is set, so it reads as defaultV: 7.9 - 2.5 = 5.4, compared to four decimals.
        minus.defaultV = 2.5f;
        Assert.Equal(5.4f, minus.getVal(), 4);
        Division half = Add<Division>();
        half.v2 = seven;
        // Here v1 is missing and reads as defaultV, giving 7.9 / 7.9 = 1.
        half.defaultV = 7.9f;
        Assert.Equal(1f, half.getVal());
        Mod mod = Add<Mod>();
        mod.v1 = seven;
        // A float remainder would give 7.9 mod 3.2 = 1.5; the expected 1 is 7 mod 3, with both
        // sides truncated first.
        mod.defaultV = 3.2f;
        Assert.Equal(1f, mod.getVal());

        stringVarable named = Add<stringVarable>();
        named.setVal("english");
        playerPrefString pref = Add<playerPrefString>();
        pref.name = "language";
        pref.setVal("english");
        stringEqual same = Add<stringEqual>();
        same.v1 = named;
        same.v2 = pref;
        Assert.True(same.IsTrue());
        same.v2 = null;
        // With v2 cleared, the comparison uses defaultV, and "english" differs from "chinese".
        same.defaultV = "chinese";
        Assert.False(same.IsTrue());
    }

    [Fact]
    public void Conditions_CombineAndShortCircuit() {
        BoolVar yes = Add<BoolVar>();
        BoolVar no = Add<BoolVar>();
        no.value = false;
        And and = Add<And>();
        // Only condiction1 is set, so a false first operand must decide And on its own.
        and.condiction1 = no;
        Assert.False(and.IsTrue());
        Or or = Add<Or>();
        or.condiction1 = yes;
        Assert.True(or.IsTrue());
        Xor xor = Add<Xor>();
        xor.condiction1 = yes;
        xor.condiction2 = no;
        Assert.True(xor.IsTrue());
        Not not = Add<Not>();
        not.condiction = yes;
        Assert.False(not.IsTrue());
        Assert.True(Add<Condiction>().IsTrue());
        OnOff onOff = Add<OnOff>();
        onOff.var = yes;
        onOff.ActionCondiction = not;
        // While the Not condition is false, "begin" leaves yes true; with no condition set, it
        // changes yes to false.
        Say(onOff, "begin");
        Assert.True(yes.value);
        onOff.ActionCondiction = null;
        Say(onOff, "begin");
        Assert.False(yes.value);

        // No operands are set on these three, so both sides read alike: less fails, while
        // lessEqual and equal hold.
        LessThan less = Add<LessThan>();
        LessEqual lessEqual = Add<LessEqual>();
        Equal equal = Add<Equal>();
        Assert.False(less.IsTrue());
        Assert.True(lessEqual.IsTrue());
        Assert.True(equal.IsTrue());

        Is16_9 wide = Add<Is16_9>();
        Assert.True(wide.IsTrue());
        // A portrait 1080 × 1920 screen fails the check; the next line puts back the 1920 × 1080
        // that passed.
        Screen.SetResolution(1080, 1920, true);
        Assert.False(wide.IsTrue());
        Screen.SetResolution(1920, 1080, true);
    }
}
