/*
 * Tests drive the form that StartTests.CreateForm shows: they find controls by name, click buttons
 * or set text, and read the factor boxes back as numbers. The registry theory first removes any
 * stored factors. It then applies new ones under a comma-decimal culture and searches the registry
 * again for what was written.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PDFScaleFactor.Tests
{
	public class JobTests
	{
		private static Control Find(Form form, string name)
		{
			return form.Controls[name];
		}

		private static double Factor(Form form, string name)
		{
			// Parses with the thread's current culture, and the asserts compare doubles exactly,
			// so the form's text must give these values back.
			return Convert.ToDouble(Find(form, name).Text);
		}

		/// <summary>
		/// Busca bajo la clave la que guarda PDFSCALEFACTORX, sin nombrar la ruta del programa.
		/// </summary>
		private static RegistryKey FindWrittenKey(RegistryKey key)
		{
			// Depth-first: returns the first key holding the value, or null. Subkeys open writable
			// so the caller can delete values from the result.
			if(Array.IndexOf(key.GetValueNames(), "PDFSCALEFACTORX") >= 0)
			{
				return key;
			}
			foreach(string name in key.GetSubKeyNames())
			{
				RegistryKey found = FindWrittenKey(key.OpenSubKey(name, true));
				if(found != null)
				{
					return found;
				}
			}
			return null;
		}

		[Fact]
		public void CalcularValoresFillsTheScreenAndItsFactors()
		{
			using(Form form = StartTests.CreateForm())
			{
				((Button)Find(form, "btnGetResolution")).PerformClick();
				Assert.Equal("1024", Find(form, "textXResolution").Text);
				Assert.Equal("768", Find(form, "textYResolution").Text);
				// The expected pairs keep a constant product: 1024 × 88.59375 and 1920 × 47.25
				// both give 90720.
				Assert.Equal(88.59375, Factor(form, "textFactorX"));
				Assert.Equal(88.8671875, Factor(form, "textFactorY"));

				((CheckBox)Find(form, "chkW8")).Checked = true;
				((Button)Find(form, "btnGetResolution")).PerformClick();
				Assert.Equal(118, Factor(form, "textFactorX"));
				Assert.Equal(118, Factor(form, "textFactorY"));
			}
		}

		[Fact]
		public void TypingAResolutionFillsItsFactor()
		{
			using(Form form = StartTests.CreateForm())
			{
				Find(form, "textXResolution").Text = "1920";
				Find(form, "textYResolution").Text = "1080";
				Assert.Equal(47.25, Factor(form, "textFactorX"));
				Assert.Equal(63.19444444, Factor(form, "textFactorY"));

				Find(form, "textXResolution").Text = "1234";
				Find(form, "textYResolution").Text = "abc";
				// A width of 1234 gives 0, and the unparsable height leaves the previous height
				// factor in place.
				Assert.Equal(0, Factor(form, "textFactorX"));
				Assert.Equal(63.19444444, Factor(form, "textFactorY"));
			}
		}

		[Theory]
		[InlineData("btnBasicUser", false)]
		[InlineData("btnBasicAll", true)]
		public void AplicarWritesBothFactorsAsStrings(string button, bool allUsers)
		{
			RegistryKey software = allUsers ? Registry.Users.CreateSubKey(@".DEFAULT\SOFTWARE") : Registry.CurrentUser.CreateSubKey("SOFTWARE");
			// Clearing earlier values makes the later NotNull prove this run wrote them. Only the
			// Y delete tolerates a missing value.
			RegistryKey old = FindWrittenKey(software);
			if(old != null)
			{
				old.DeleteValue("PDFSCALEFACTORX");
				old.DeleteValue("PDFSCALEFACTORY", false);
			}

			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// es-ES reads "47,25" with a comma, while the final asserts expect the stored text
				// with a dot.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
				using(Form form = StartTests.CreateForm())
				{
					Find(form, "textFactorX").Text = "47,25";
					Find(form, "textFactorY").Text = "63,5";
					((Button)Find(form, button)).PerformClick();

					// Un factor vacío no guarda nada: se avisa con un mensaje, que aquí se cierra.
					Find(form, "textFactorX").Text = "";
					Find(form, "textFactorY").Text = "1";
					// The second click opens a modal message, and its loop runs this timer. The
					// tick closes the first other open form so the click can return.
					using(System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
					{
						timer.Tick += delegate
						{
							foreach(Form open in Application.OpenForms)
							{
								if(open != form)
								{
									open.Close();
									return;
								}
							}
						};
						timer.Start();
						((Button)Find(form, button)).PerformClick();
					}
				}
			}
			finally
			{
				// Restored even if a click throws, so later tests parse with the usual culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}

			RegistryKey written = FindWrittenKey(software);
			Assert.NotNull(written);
			Assert.Equal("47.25", written.GetValue("PDFSCALEFACTORX"));
			Assert.Equal("63.5", written.GetValue("PDFSCALEFACTORY"));
		}
	}
}
