// effect_fire: pixel shader for MonoGame's OpenGL backend, packed into effect_fire.xnb by
// tools/ContentBuild/Effects.cs. It runs with SpriteBatch's SpriteEffect vertex shader, so the
// inputs are the varyings that shader writes: vFrontColor (vertex colour) and vTexCoord0.
// The scene (texture slot 0) is drawn shifted sideways by a wave that moves as "data" grows.

uniform vec4 ps_uniforms_vec4[1];   // [0].x is the "data" parameter: the game's Waves
uniform sampler2D ps_s0;            // texture slot 0: the scene, the sprite's texture
varying vec4 vFrontColor;
varying vec4 vTexCoord0;

void main()
{
    vec2 uv = vTexCoord0.xy;
    uv.x += sin(uv.y * 20.0 + ps_uniforms_vec4[0].x) * 0.005;
    gl_FragColor = texture2D(ps_s0, uv) * vFrontColor;
}
