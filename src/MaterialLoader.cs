using UnityEngine;

/// <summary>
/// Swaps the shader of this object's material for one of a set (0: the grey or respawn look) and
/// back.
/// </summary>
public class MaterialLoader : MonoBehaviour
{
	public Shader[] shaders;

	private Shader _shader;

	public void ShowShaderIndex(int index)
	{
		if (!_shader)
			_shader = renderer.material.shader;
		renderer.material.shader = shaders[index];
	}

	public void ResetShader()
	{
		if (_shader)
			renderer.material.shader = _shader;
	}
}
