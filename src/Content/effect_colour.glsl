// effect_colour: pixel shader for MonoGame's OpenGL backend, packed into effect_colour.xnb by
// tools/ContentBuild/Effects.cs. It runs with SpriteBatch's SpriteEffect vertex shader, so the
// inputs are the varyings that shader writes: vFrontColor (vertex colour) and vTexCoord0.
// The scene (texture slot 0) is multiplied by the lighting layer (texture slot 1).

uniform vec4 ps_uniforms_vec4[1];   // [0].x is the "data" parameter; the game sets 0 and it is unused here
uniform sampler2D ps_s0;            // texture slot 0: the scene, the sprite's texture
uniform sampler2D ps_s1;            // texture slot 1: the lighting layer
varying vec4 vFrontColor;
varying vec4 vTexCoord0;

void main()
{
    vec4 scene = texture2D(ps_s0, vTexCoord0.xy);
    vec4 light = texture2D(ps_s1, vTexCoord0.xy);
    gl_FragColor = scene * light * vFrontColor;
}
