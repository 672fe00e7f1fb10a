/*
 * Drives the six test scenes and the selection scene through the player with console commands,
 * then checks the shared counts in pubvar.oxs, the end message, the move to the next scene, the
 * leave dialog, the lookup window, and the items drawn by GenItems. Answer finds the right option
 * by locating myoptions[0] among slots 1..4 and either answers it or the slot after it. xunit runs
 * these tests one at a time because all scenes share pubvar's static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TestSceneTests : Play
{
	// answers the item of the running test: t1 types the word, t2-t6 click an option
	void Answer(int test, bool right)
	{
		// The asked word appears in exactly one of slots 1..4, so k is 1..4.
		int k = Array.IndexOf(pubvar.myoptions, pubvar.myoptions[0], 1, 4);
		// Moves to the next slot, wrapping 4 to 1; because the options are distinct, that slot
		// holds a wrong word.
		if (!right) k = k % 4 + 1;
		// Tests 5 and 6 label their answer buttons "1".."4"; tests 2..4 label them with the option
		// texts.
		if (test == 1)
		{
			Go("type " + (right ? pubvar.mydic.engword[pubvar.myoptions[0]] : "xyz"));
			// StrTable[36] is the Enter button that submits the typed text.
			Click(pubvar.StrTable[36]);
		}
		else
			Click(test >= 5 ? k.ToString() : new[] { pubvar.xoopt1, pubvar.xoopt2, pubvar.xoopt3, pubvar.xoopt4 }[k - 1]);
	}

	[Fact]
	public void Selection_OpensEachTestAndTheCopyrightPage()
	{
		for (int test = 1; test <= 6; test++)
		{
			Start("selecttestScene");
			Click(pubvar.testTitles[test]);
			Assert.Equal("t" + test + "Scene", Player.scene);
		}
		pubvar.LoginSuccessFlag = 1;
		Start("selecttestScene");
		Click(pubvar.StrTable[9]);
		Assert.Equal("CopyrightScene", Player.scene);
		Click(pubvar.StrTable[0]);
		Assert.Equal("selecttestScene", Player.scene);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void Test_CountsRightAndWrong_EndsAfterTenItems_GoesOn(int test)
	{
		Start("t" + test + "Scene");
		Go("key F10");   // t1-t4 say the word; t5, t6 are saying their options
		Answer(test, true);
		Assert.Contains(pubvar.StrTable[3] + "1  " + pubvar.StrTable[4] + "0", screen);
		Go("key F10");
		Answer(test, false);
		Assert.Contains(pubvar.StrTable[3] + "1  " + pubvar.StrTable[4] + "1", screen);
		Assert.True(Player.Behaviours()[0].GetComponents<AudioSource>().Length <= 1);   // a sound cut short by an answer is gone
		// Eight more right answers bring the total to ten items: 9 right, 1 wrong, 0 not answered.
		for (int i = 0; i < 8; i++) Answer(test, true);
		Assert.True(pubvar.xEnd);
		Assert.Contains(pubvar.testTitles[test] + "\n" + pubvar.StrTable[3] + "9  " + pubvar.StrTable[4] + "1  " + pubvar.StrTable[5] + "0", screen);
		// This button label comes from CngBtnTxt: Next test for tests 1..5 and Back for test 6.
		Click(test < 6 ? pubvar.StrTable[12] : pubvar.StrTable[0]);
		Assert.Equal(test < 6 ? "t" + (test + 1) + "Scene" : "selecttestScene", Player.scene);
	}

	[Fact]
	public void Test_EndsWhenItsTimeRunsOut()
	{
		Start("t3Scene");
		Answer(3, true);
		// 120 seconds at 0.1 s per frame is 1200 frames, enough for HHFtimer to reach zero.
		Go("wait " + pubvar.timeLimit[3]);
		Assert.True(pubvar.xEnd);
		Assert.Contains(pubvar.StrTable[1] + "00:00", screen);
		Assert.Contains(pubvar.StrTable[3] + "1  " + pubvar.StrTable[4] + "0  " + pubvar.StrTable[5] + "9", screen);
		Assert.Contains("] " + pubvar.StrTable[12], screen);
	}

	[Fact]
	public void Leave_AsksFirst_NoStays_YesGoesToTheNextTest()
	{
		Start("t1Scene");
		// Leave only opens the yes/no dialog, because JmpNxtTstScn returns early before the end
		// unless Yes was pressed.
		Click(pubvar.StrTable[11]);
		Assert.Contains(pubvar.StrTable[155], screen);
		Click(pubvar.StrTable[14]);
		Assert.DoesNotContain(pubvar.StrTable[155], screen);
		Assert.Equal("t1Scene", Player.scene);
		Click(pubvar.StrTable[11]);
		Click(pubvar.StrTable[13]);
		Assert.Equal("t2Scene", Player.scene);

		Start("t6Scene");
		Click(pubvar.StrTable[11]);
		Click(pubvar.StrTable[13]);
		Assert.Equal("selecttestScene", Player.scene);
	}

	[Fact]
	public void Lookup_ShowsTheWordItWasOpenedOn()
	{
		Start("t2Scene");
		// The player names an unset Texture2D field after the field, so these buttons show that
		// name; the check expects the fourth one to open the lookup on myoptions[3].
		Click("(btn2Texture)", 3);
		int word = pubvar.myoptions[3];
		Assert.Contains(pubvar.mydic.engword[word] + "  " + pubvar.mydic.chnword[word], screen);
	}

	[Fact]
	public void GenItems_NeverAsksAWordTwice_PutsItAmongFourDifferentOptions_StopsAfterTheLast()
	{
		Start("t6Scene");
		var asked = new HashSet<int>();
		while (!pubvar.xEnd)
		{
			Assert.True(asked.Add(pubvar.myoptions[0]));
			int[] options = pubvar.myoptions[1..5];
			Assert.Equal(4, options.Distinct().Count());
			Assert.Contains(pubvar.myoptions[0], options);
			// Alpha1 answers option 1 whether it is right or wrong, which is enough to move to the
			// next item.
			Go("key Alpha1");
		}
		Assert.Equal(pubvar.mypicknum - 1, asked.Count);
		// xitem is static and is already past the last item, so a fresh instance still returns
		// false.
		Assert.False(new pubvar().GenItems(false, 6));
	}

	[Fact]
	public void T1_DoesNotCountAnEmptyEntry()
	{
		Start("t1Scene");
		// An empty entry must neither count as an answer nor advance past item 1.
		Go("key Return");
		Assert.Equal(0, pubvar.oxs[0, 1] + pubvar.oxs[1, 1]);
		Assert.Equal(1, pubvar.xitem);
	}

	[Fact]
	public void T4_OffersThreeDifferentMisspellings_APhraseKeepsItsOtherWords()
	{
		bool phrase = false;
		// Five is the dictionary's phrase count out of 25 words; running five rounds of ten items
		// makes it very likely that a multi-word target is met.
		for (int round = 0; round < 5; round++)
		{
			Start("t4Scene");
			while (!pubvar.xEnd)
			{
				string[] options = { pubvar.xoopt1, pubvar.xoopt2, pubvar.xoopt3, pubvar.xoopt4 };
				string[] words = pubvar.xtarget.Split(' ');
				Assert.Equal(1, options.Count(o => o == pubvar.xtarget));
				Assert.Equal(4, options.Distinct().Count());
				foreach (string fake in options.Where(o => o != pubvar.xtarget))
				{
					string[] fakeWords = fake.TrimEnd().Split(' ');
					Assert.Equal(words.Length, fakeWords.Length);
					// Each misspelling changes exactly one word of the target and keeps the others
					// in place.
					Assert.Equal(words.Length - 1, words.Zip(fakeWords).Count(w => w.First == w.Second));
				}
				phrase |= words.Length > 1;
				Go("key Alpha1");
			}
		}
		Assert.True(phrase);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void Keys1To4AndKeypad1To4_Answer(int test)
	{
		Start("t" + test + "Scene");
		int answered = 0;
		foreach (string key in new[] { "Alpha1", "Alpha2", "Alpha3", "Alpha4", "Keypad1", "Keypad2", "Keypad3", "Keypad4" })
		{
			// The last character of the key name gives the option slot; for example, "Keypad3"
			// gives 3.
			bool right = pubvar.myoptions[key[^1] - '0'] == pubvar.myoptions[0];
			int before = pubvar.oxs[0, test];
			Go("key " + key);
			Assert.Equal(++answered, pubvar.oxs[0, test] + pubvar.oxs[1, test]);
			Assert.Equal(right, pubvar.oxs[0, test] == before + 1);
		}
	}

	[Fact]
	public void TimeStr_ShowsMinutesAndSeconds()
	{
		// 125.7 s is 2 minutes and 5 seconds, and the fraction is dropped.
		Assert.Equal("02:05", new HHFtimer().timeStr(125.7f));
	}
}
