using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Las ventanas de Mono no admiten hilos en paralelo: las pruebas corren de una en una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFScaleFactor.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Crea la ventana mediante la clase que arranca Main y la muestra.
		/// </summary>
		internal static Form CreateForm()
		{
			Type type = Assembly.Load("PDFScaleFactor").EntryPoint.DeclaringType;
			Form form = (Form)Activator.CreateInstance(type);
			form.Show();
			return form;
		}

		[Fact]
		public void TheWindowOpensWithItsIcon()
		{
			using(Form form = CreateForm())
			{
				Assert.Equal("PDF ScaleFactor", form.Text);
				Assert.Equal(32, form.Icon.Width);
				// El icono es un marcador transparente.
				Assert.Equal(0, form.Icon.ToBitmap().GetPixel(16, 16).A);
			}
		}
	}
}
